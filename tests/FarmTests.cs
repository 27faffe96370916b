/*
 * Drives the farm scene end to end through its tap handlers, event callbacks and frame clock, then
 * checks land states, coins, guide steps, dialogs and the Android bridge calls. Each test rebuilds
 * the scene with start, from the shared lands.json text or from null for the built-in data.
 * Helpers read the land list and coin singletons and find components under each land. Bridge calls
 * are checked as strings in the static AndroidJavaObject.calls list, in the form "name(a, b, c)".
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FarmTests
{
    /// <summary>
    /// Read once from the working directory and never changed; tests that need other values pass a
    /// Replace copy to start.
    /// </summary>
    static readonly string lands = File.ReadAllText("lands.json");
    FarmScene scene;

    // 每个测试重新开始: 场景、PlayerPrefs、补间、两个单例
    FarmScene start(string json)
    {
        Engine.Reset();
        // GetField must find a non-public static field named instance on both types, or it returns
        // null and SetValue throws before any test runs.
        foreach (System.Type type in new[] { typeof(LandListDataControl), typeof(CoinNumControl) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Stored so that at, guide and dialog always read the scene from the latest start.
        return scene = FarmScene.start(json);
    }

    static LandEntity land(int position) => LandListDataControl.GetIns().getLandData(position);
    /// <summary>
    /// Setter only: it writes the coin count straight into the singleton, bypassing the game's own
    /// paths.
    /// </summary>
    static int coins { set { CoinNumControl.GetIns().getMyCoin = value; } }
    /// <summary>
    /// Returns null when the land has no such component; ShowsCoinsAndUnlockTips relies on this.
    /// </summary>
    T at<T>(int position) => scene.lands[position].transform.GetComponentInChildren<T>();
    UserGuide guide => scene.guideParent.GetComponent<UserGuide>();
    DialogControl dialog => scene.dialog.GetComponent<DialogControl>();

    [Fact]
    public void LoadsTheLandList()
    {
        start(lands);
        LandListDataControl data = LandListDataControl.GetIns();
        Assert.Equal("小龙虾", land(7).name);
        Assert.Equal(90, land(0).growList[1].countdown);
        Assert.Equal(12, data.getCloudTime());
        Assert.Equal(0.25f, data.getTimeRate);
        Assert.Equal(4, CoinNumControl.GetIns().getMyAllFruit);
        Assert.Equal(2, CoinNumControl.GetIns().getMyWaterBottle);
        Assert.True(data.getIsShowGuide);
        // -1 is the default, so after loading lands.json with the guide shown this key has not
        // been written.
        Assert.Equal(-1, PlayerPrefs.GetInt("DDHY_GUIDE_FIVE", -1));
        Assert.Equal(lands, PlayerPrefs.GetString("LandListDataJson"));

        start(null);// 内置数据: 第二块地已解锁, 不显示引导
        Assert.Equal("烤串", land(0).name);
        Assert.False(LandListDataControl.GetIns().getIsShowGuide);
        Assert.Equal(1, PlayerPrefs.GetInt("DDHY_GUIDE_FIVE", -1));
    }

    [Fact]
    public void ShowsOnePanelForEachStatus()
    {
        start(lands);
        // One panel per land index, matching the statuses the tests read: 1 LockLandUnPlant, 4
        // WaitLockLand, 3 LockLandPlantReward, 2 LockLandPlant, 0 UnLockLand.
        string[] panels = { "LockLandUnPlant", "WaitLockLand", "LockLandUnPlant", "LockLandPlantReward", "LockLandPlant", "UnLockLand" };
        for (int i = 0; i < panels.Length; i++) Assert.Equal(panels[i], scene.shownPanel(i).name);
        Assert.Equal("00:02", at<Fruit_Time>(4).timeTv.text);
        scene.lands[0].GetComponent<LandShowControl>().updateLand2(null);// 没有地块数据
        Assert.Equal("UnLockLand", scene.shownPanel(0).name);
    }

    [Fact]
    public void UnlocksWithCoins()
    {
        start(lands);
        coins = 25;
        at<LandUnLockControl>(1).onClickUnLockPlant();
        Assert.Equal(1, land(1).status);
        // Coins go from 25 to 5, so unlocking land 1 costs 20.
        Assert.Equal(5, CoinNumControl.GetIns().getMyCoin);
        // The first argument is the position plus one: land 1 sends 2, land 0 sends 1, land 3
        // sends 4.
        Assert.Contains("getUnlockLandNew(2, 1, 0)", AndroidJavaObject.calls);
        Assert.Equal("解锁煎饼", dialog.jieSuoDiKuaiTv.text);
        Assert.True(dialog.jieSuoDiKuaiTv.gameObject.activeSelf);
        Assert.Equal("LockLandUnPlant", scene.shownPanel(1).name);
    }

    [Fact]
    public void UnlocksAfterTheAdOnTheNextFrame()
    {
        start(null);
        coins = 15;
        at<LandUnLockControl>(2).onClickUnLockPlant();
        Assert.Equal("lookAdVideoUnLockLand()", AndroidJavaObject.calls[0]);
        Assert.Equal(4, land(2).status);
        // The success callback alone leaves status 4. The unlock to status 1 shows up only after
        // Engine.Run(0) advances a frame, and coins end at 5, so 10 is taken on this path.
        GameObject.Find("Form_land").GetComponent<LandListEvent>().lookAdVideoUnLockLandSuccess();
        Assert.Equal(4, land(2).status);
        Engine.Run(0);
        Assert.Equal(1, land(2).status);
        Assert.Equal(5, CoinNumControl.GetIns().getMyCoin);
        Assert.Equal(new[] { 1, 2, 1, 0 }, new[] { land(0).status, land(1).status, land(2).status, land(3).status });
    }

    [Fact]
    public void UnlocksInTheCatchWhenTheActivityThrows()
    {
        start(null);
        coins = 15;
        // With fail set, every bridge call throws, including the ad request. The land still
        // reaches status 1 after one frame.
        AndroidJavaObject.fail = true;
        at<LandUnLockControl>(2).onClickUnLockPlant();
        Engine.Run(0);
        Assert.Equal(1, land(2).status);
    }

    [Fact]
    public void PlantsWithTheGrowListCountdown()
    {
        start(lands);
        coins = 20;
        at<LandPlantControl>(0).onClickPlantFruit();
        Assert.Equal(2, land(0).status);
        Assert.Equal(90, land(0).countDownSecond);// fruitNum 3: start 3 不大于 3, 取下一行
        // 20 minus 15 leaves 5, the seed price of land 0.
        Assert.Equal(15, CoinNumControl.GetIns().getMyCoin);
        Assert.StartsWith("getUnlockLandNew(1, 2, ", AndroidJavaObject.calls[^1]);
        Assert.True(guide.step2.activeSelf);
        Assert.False(guide.step6.activeSelf);
        at<LandPlantControl>(2).onClickPlantFruit();
        Assert.True(guide.step6.activeSelf);
    }

    [Fact]
    public void GrowsUntilRipe()
    {
        start(lands);
        // Land 4 starts at "00:02". After 1 s it shows "00:01" and is still growing; after 2.1 s
        // in all it is ripe.
        Engine.Run(1);
        Assert.Equal("00:01", at<Fruit_Time>(4).timeTv.text);
        Assert.Equal(2, land(4).status);
        Engine.Run(1.1f);
        Assert.Equal(3, land(4).status);
        Assert.Equal("LockLandPlantReward", scene.shownPanel(4).name);
        Assert.True(guide.step3.activeSelf);
    }

    [Fact]
    public void HarvestsARipeLand()
    {
        start(lands);
        at<LandRewardControl>(3).onClickRewardFruit();
        Assert.Equal(1, land(3).status);
        // Harvesting raises the land's fruitNum to 2 and the total fruit from 4 to 5.
        Assert.Equal(2, land(3).fruitNum);
        Assert.Equal(5, CoinNumControl.GetIns().getMyAllFruit);
        Assert.Equal("getUnlockLandNew(4, 3, 0)", AndroidJavaObject.calls[^1]);
        Assert.Equal("甜品 x2", scene.orderview.GetComponent<OrderControl>().homeListTv[3].text);
        Assert.True(guide.step4.activeSelf);
        Assert.True(guide.redpack.activeSelf);
    }

    [Fact]
    public void WormsPastTheStopNumberAskForAnAd()
    {
        start(lands);
        coins = 20;
        at<LandPlantControl>(2).onClickPlantFruit();// 第一条虫: 未超过 stopConfigNum
        // For "getUnlockLandNew(3, 2, 17)", TrimEnd and Split give ["getUnlockLandNew(3", "2",
        // "17"], so sync[2] is the third argument.
        string[] sync = AndroidJavaObject.calls[^1].TrimEnd(')').Split(", ");
        Assert.InRange(int.Parse(sync[2]), 1, 59);
        LandListEvent landEvent = GameObject.Find("Form_land").GetComponent<LandListEvent>();
        // Event 5 for position 2 asks for the worm ad with the position plus one, 3.
        landEvent.updateLandList(5, 2, 0);
        Assert.Equal("lookAdVideoCleanWorm(3, False)", AndroidJavaObject.calls[^1]);
        Assert.True(LandListDataControl.GetIns().isCreatWorm(2));// 第二条虫: 超过, videoRate 100
        landEvent.updateLandList(5, 2, 0);
        Assert.Equal("lookAdVideoCleanWorm(3, True)", AndroidJavaObject.calls[^1]);
    }

    [Fact]
    public void SyncsTheAccelerator()
    {
        start(lands);
        GameObject.Find("Form_land").GetComponent<LandListEvent>().updateLandList(-2, 4, 0);
        Assert.Equal("getUseAcceleratorsSync(5)", AndroidJavaObject.calls[^1]);
    }

    [Fact]
    public void GuidesANewUserToTheRedPack()
    {
        start(lands);
        Assert.True(guide.step1.activeSelf);
        coins = 5;
        at<LandPlantControl>(0).onClickPlantFruit();
        // 91 s is past the 90 s countdown set when land 0 is planted.
        Engine.Run(91);
        Assert.True(guide.step3.activeSelf);
        at<LandRewardControl>(0).onClickRewardFruit();
        Assert.True(guide.redpack.activeSelf);
        guide.setStep4();
        Assert.False(guide.step4.activeSelf);
        Assert.False(LandListDataControl.GetIns().getIsShowGuide);
        Assert.True(guide.step5.activeSelf);
        Assert.Equal("guideOverPlayPlyBox()", AndroidJavaObject.calls[^1]);
        guide.setStep5(true);
        guide.setStep6(true);
        guide.setStep7(true);
        Assert.False(guide.step5.activeSelf);
        foreach (string key in new[] { "DDHY_GUIDE_FIVE", "DDHY_GUIDE_SIX", "DDHY_GUIDE_SEVEN" })
            Assert.Equal(1, PlayerPrefs.GetInt(key, -1));
    }

    [Fact]
    public void ShowsCoinsAndUnlockTips()
    {
        start(lands);
        coins = 25;
        // The coin title is checked only after a frame has run.
        Engine.Run(0);
        Assert.Equal("25", scene.coinTitle.text);
        Assert.NotNull(at<UnLockTipAnim>(1));
        // The tip shows at 25 coins and is gone at 19 with no frame run; land 1's unlock cost is
        // 20.
        coins = 19;
        Assert.Null(at<UnLockTipAnim>(1));
    }

    [Fact]
    public void TapsPlayTheSoundAndRecordTheLand()
    {
        start(lands);
        at<LandRewardControl>(3).onClickRewardFruit();
        Assert.True(GameObject.Find("Music_Background").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(3, GameObject.Find("Form_land").GetComponent<FarmControl>().setOnclickLandId);
        Assert.Contains("onEventUtil(click_reward_4, 收获id_4)", AndroidJavaObject.calls);
        at<LandPlantControl>(0).onClickPlantFruit();
        at<LandUnLockControl>(1).onClickUnLockPlant();
        Assert.Equal(1, GameObject.Find("Form_land").GetComponent<FarmControl>().setOnclickLandId);
        Assert.Contains("onEventUtil(click_1, 生产id_1)", AndroidJavaObject.calls);
        Assert.Contains("onEventUtil(unlock_2, 点击解锁_2)", AndroidJavaObject.calls);
    }

    [Fact]
    public void TurnsTheWindmillAndFliesThePuzzlePiece()
    {
        start(lands);
        // After 10.1 s the windmill's z angle must have left 0.
        Engine.Run(10.1f);
        Assert.InRange(scene.windmill.transform.localEulerAngles.z, 1f, 359f);
        scene.puzzle.SetActive(true);
        // At 0.5 s the piece is scaled to 1.2. By 0.76 s it has moved to x 30–70 at about scale 1.
        // By 1.06 s it is hidden and reset to local x 0 and scale 0.8.
        Engine.Run(0.5f);
        Assert.Equal(1.2f, scene.puzzle.transform.localScale.x, 2);
        Engine.Run(0.26f);
        Assert.InRange(scene.puzzle.transform.position.x, 30f, 70f);
        Assert.InRange(scene.puzzle.transform.localScale.x, 0.9f, 1.1f);
        Engine.Run(0.3f);
        Assert.False(scene.puzzle.activeSelf);
        Assert.Equal(0f, scene.puzzle.transform.localPosition.x);
        Assert.Equal(0.8f, scene.puzzle.transform.localScale.x, 2);
    }

    [Fact]
    public void TooFewCoinsChangeNothing()
    {
        start(lands);
        // 4 coins is one short of the 5 needed to plant land 0 and far short of land 1's unlock.
        // Neither land changes, and only the seed dialog opens.
        coins = 4;
        at<LandPlantControl>(0).onClickPlantFruit();
        at<LandUnLockControl>(1).onClickUnLockPlant();
        Assert.Equal(new[] { 1, 4 }, new[] { land(0).status, land(1).status });
        Assert.Equal(4, CoinNumControl.GetIns().getMyCoin);
        Assert.Equal("地块1种子需要5金币 剩余视频次数0", dialog.seedNotEnoughTv.text);
        Assert.True(dialog.seedNotEnoughTv.gameObject.activeSelf);
        Assert.False(dialog.jieSuoDiKuaiTv.gameObject.activeSelf);
    }

    [Fact]
    public void TapsOnTheWrongStatusChangeNothing()
    {
        start(lands);
        coins = 100;
        at<LandRewardControl>(4).onClickRewardFruit();// 生长中
        at<LandUnLockControl>(5).setUnLockLand();// 未解锁, 不是待解锁
        at<LandPlantControl>(3).onClickPlantFruit();// 已成熟
        // Statuses stay 2, 0 and 3, and no coins are taken on the wrong-status taps.
        Assert.Equal(new[] { 2, 0, 3 }, new[] { land(4).status, land(5).status, land(3).status });
        Assert.Equal(100, CoinNumControl.GetIns().getMyCoin);
        Assert.Equal(0, land(4).fruitNum);
    }

    [Fact]
    public void WormsNeedEnoughFruitAndTheRate()
    {
        // Replace needs the exact text "configNum":4 with no spaces. If lands.json is formatted
        // differently, nothing is replaced and the test checks the unchanged data.
        start(lands.Replace("\"configNum\":4", "\"configNum\":5"));
        Assert.False(LandListDataControl.GetIns().isCreatWorm(0));// 果实总数 4 < 5
        start(lands.Replace("\"rate\":100", "\"rate\":0"));
        Assert.False(LandListDataControl.GetIns().isCreatWorm(0));
        // With rate 0, setCreatWormTime gives 0, while test WormsPastTheStopNumberAskForAnAd saw 1
        // to 59 at rate 100.
        Assert.Equal(0, scene.lands[0].GetComponent<LandDataControl>().setCreatWormTime());
    }
}
