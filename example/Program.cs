// The host's part: loads the farm scene, then takes the player's taps as typed commands, one a line,
// and prints the scene after each. Usage: dotnet run --project example [-- lands.json]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string usage = "commands: coins N | plant P | reward P | unlock P | ad | redpack | puzzle | wait S   (P: land 0-7)";
    /// <summary>
    /// Counts the recorded Android calls that print has already shown, so each print lists only
    /// newer ones.
    /// </summary>
    static int printedCalls;

    public static void Main(string[] args)
    {
        FarmScene scene = FarmScene.start(args.Length > 0 ? File.ReadAllText(args[0]) : null);
        Console.WriteLine(usage);
        print(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line);
            // A known command is run and the scene reprinted; otherwise the usage is shown and no
            // frame runs.
            if (run(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) print(scene);
            else Console.WriteLine(usage);
        }
    }

    // 每条命令之后引擎继续跑帧: wait S 跑 S 秒, 其余跑一帧
    static bool run(FarmScene scene, string[] words)
    {
        float number = 0, seconds = 0;
        // Needs exactly two words and an invariant-culture number, so "3.5" parses but "3,5" does
        // not.
        bool hasNumber = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        int position = (int)number;
        // A land position must be whole and within the lands; e.g. "plant 2.0" picks land 2, while
        // "plant 2.5" and "plant 8" show the usage.
        bool isLand = hasNumber && position == number && position >= 0 && position < scene.lands.Length;
        if (words.Length == 1 && words[0] == "ad") GameObject.Find("Form_land").GetComponent<LandListEvent>().lookAdVideoUnLockLandSuccess();
        else if (words.Length == 1 && words[0] == "redpack") scene.guideParent.GetComponent<UserGuide>().setStep4();
        else if (words.Length == 1 && words[0] == "puzzle") scene.puzzle.SetActive(true);
        else if (hasNumber && words[0] == "coins" && position == number) CoinNumControl.GetIns().getMyCoin = position;
        else if (hasNumber && words[0] == "wait" && number >= 0) seconds = number;
        else if (isLand && words[0] == "plant") scene.lands[position].transform.GetComponentInChildren<LandPlantControl>().onClickPlantFruit();
        else if (isLand && words[0] == "reward") scene.lands[position].transform.GetComponentInChildren<LandRewardControl>().onClickRewardFruit();
        else if (isLand && words[0] == "unlock") scene.lands[position].transform.GetComponentInChildren<LandUnLockControl>().onClickUnLockPlant();
        else return false;
        Engine.Run(seconds);
        return true;
    }

    static void print(FarmScene scene)
    {
        for (int i = 0; i < scene.lands.Length; i++)
        {
            GameObject land = scene.lands[i];
            // The ?. operators below let a land without an entry print blanks instead of throwing.
            LandEntity entity = land.GetComponent<LandDataControl>().getMyLandEntity;
            GameObject shown = scene.shownPanel(i);
            // For a growing land, this prints the shown panel's first active Text, the countdown
            // Fruit_Time keeps.
            string time = entity?.status == 2 ? " " + shown.transform.GetComponentInChildren<Text>().text : "";
            // GetComponentInChildren skips inactive objects, so this reports whether the tip is
            // currently on.
            string tip = land.transform.GetComponentInChildren<UnLockTipAnim>() != null ? " unlock tip" : "";
            Console.WriteLine($"  {land.name} {entity?.name} status {entity?.status} {shown.name}{time}{tip}");
        }
        Console.WriteLine($"  coins {scene.coinTitle.text}, fruit {CoinNumControl.GetIns().getMyAllFruit}");
        // Prints the active direct children of the guide and the dialog, with their text when they
        // carry a Text.
        foreach (Transform parent in new[] { scene.guideParent.transform, scene.dialog.transform })
            for (int i = 0; i < parent.childCount; i++)
                if (parent.GetChild(i).gameObject.activeSelf) Console.WriteLine($"  {parent.GetChild(i).gameObject.name} {parent.GetChild(i).GetComponent<Text>()?.text}");
        Console.WriteLine("  orders: " + string.Join(", ", scene.orderview.GetComponent<OrderControl>().homeListTv.Select(t => t.text).Where(t => t != "")));
        Console.WriteLine($"  windmill rotation {scene.windmill.transform.localEulerAngles}");
        Transform puzzle = scene.puzzle.transform;
        if (scene.puzzle.activeSelf) Console.WriteLine($"  puzzle at {puzzle.position} scale {puzzle.localScale}");
        // calls only grows, so skipping what was already printed leaves just the calls since the
        // last print.
        foreach (string call in AndroidJavaObject.calls.Skip(printedCalls)) Console.WriteLine("  android: " + call);
        printedCalls = AndroidJavaObject.calls.Count;
    }
}
