// The farm scene that Unity would load, made in code from the game's own classes, with their public fields
// set as the scene sets them. The lands are made before the guide, so their Start runs first.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in its constructor and keeps handles to the objects Program reads or
/// drives; frames only run through start.
/// </summary>
public class FarmScene
{
    public GameObject root = new GameObject("Canvas");
    /// <summary>
    /// The length, eight, also sizes the order texts and bounds the land positions Program accepts.
    /// </summary>
    public GameObject[] lands = new GameObject[8];
    public GameObject guideParent, dialog, orderview, windmill, puzzle;
    public Text coinTitle;

    // json: the land list the Android side sends before the scene starts, or null for the built-in one
    public static FarmScene start(string json)
    {
        // The JSON is stored before the scene object is built, so it is in place before any
        // component's Awake, OnEnable or Start; null skips the call.
        if (json != null) LandListDataControl.GetIns().saveLandListJson(json);
        FarmScene scene = new FarmScene();
        // Run(0) still runs one frame: a Start pass over every behaviour already enabled, then one
        // Update each.
        Engine.Run(0);
        return scene;
    }

    /// <summary>
    /// AddComponent on an active object runs Awake and OnEnable at once, so fields assigned right
    /// after it are still unset when those run; Start waits for the frame in start.
    /// </summary>
    FarmScene()
    {
        GameObject form = child(root, "Form_land");
        form.AddComponent<LandListEvent>();
        form.AddComponent<FarmControl>();
        for (int i = 0; i < lands.Length; i++) lands[i] = makeLand(form, i);
        child(root, "GameManager").AddComponent<UnityToAndroid>();
        GameObject music = child(root, "Music_Background");
        music.AddComponent<MusicPlayerControl>();
        music.AddComponent<AudioSource>();

        guideParent = child(root, "guideParent");
        UserGuide guide = guideParent.AddComponent<UserGuide>();
        // The guide's parts all begin inactive; Program lists them only once something activates
        // them.
        guide.guideBg = hidden(guideParent, "guideBg");
        guide.guideHand = hidden(guideParent, "guideHand");
        guide.guideUpHand = hidden(guideParent, "guideUpHand");
        guide.step1 = hidden(guideParent, "step1");
        guide.step2 = hidden(guideParent, "step2");
        guide.step3 = hidden(guideParent, "step3");
        guide.step4 = hidden(guideParent, "step4");
        guide.step5 = hidden(guideParent, "step5");
        guide.step6 = hidden(guideParent, "step6");
        guide.step7 = hidden(guideParent, "step7");
        guide.redpack = hidden(guideParent, "redpack");

        dialog = child(root, "dialog");
        DialogControl dialogControl = dialog.AddComponent<DialogControl>();
        // The popup texts sit on inactive objects, which DialogControl activates when it fills
        // them.
        dialogControl.seedNotEnoughTv = hidden(dialog, "seedNotEnough").AddComponent<Text>();
        dialogControl.jieSuoDiKuaiTv = hidden(dialog, "jieSuoDiKuai").AddComponent<Text>();

        orderview = child(root, "orderview");
        OrderControl order = orderview.AddComponent<OrderControl>();
        // One text per land, indexed by position, to match OrderControl's homeListTv[position].
        order.homeListTv = new Text[lands.Length];
        for (int i = 0; i < lands.Length; i++) order.homeListTv[i] = child(orderview, "order" + i).AddComponent<Text>();

        coinTitle = child(root, "title").AddComponent<Text>();
        // One Text serves both as the coin readout Program prints and as TitleCoinShow's
        // coinNumTv.
        coinTitle.gameObject.AddComponent<TitleCoinShow>().coinNumTv = coinTitle;
        windmill = child(root, "windmill");
        windmill.AddComponent<WindMillAnim>();

        GameObject target = child(root, "puzzleTarget");
        // Root sits at the origin, so localPosition also becomes (100, 200, 0).
        target.transform.position = new Vector3(100, 200, 0);
        puzzle = hidden(root, "puzzle");
        // The puzzle is inactive, so this component is not awoken yet; targetObj and img are set
        // before Program's puzzle command activates it.
        LandPuzzleAnimation puzzleAnim = puzzle.AddComponent<LandPuzzleAnimation>();
        puzzleAnim.targetObj = target;
        puzzleAnim.img = child(puzzle, "puzzleImg");
    }

    // 地块当前显示的面板
    public GameObject shownPanel(int position)
    {
        // Single throws unless exactly one panel is opaque and interactable. A new CanvasGroup
        // starts out both, so the land's display code has to switch the other four off.
        LandShowControl show = lands[position].GetComponent<LandShowControl>();
        return new[] { show.UnLockLand, show.WaitLockLand, show.LockLandUnPlant, show.LockLandPlant, show.LockLandPlantReward }
            .Single(panel => panel.GetComponent<CanvasGroup>().alpha == 1f && panel.GetComponent<CanvasGroup>().interactable);
    }

    GameObject makeLand(GameObject form, int position)
    {
        GameObject land = child(form, "land" + position);
        LandDataControl data = land.AddComponent<LandDataControl>();
        data.position = position;
        LandShowControl show = land.AddComponent<LandShowControl>();
        LandAnimationControl anim = land.AddComponent<LandAnimationControl>();
        anim.mLandData = data;
        show.UnLockLand = panel(land, "UnLockLand");
        show.WaitLockLand = panel(land, "WaitLockLand");
        show.LockLandUnPlant = panel(land, "LockLandUnPlant");
        show.LockLandPlant = panel(land, "LockLandPlant");
        show.LockLandPlantReward = panel(land, "LockLandPlantReward");

        // Each tap control sits on its panel; Program finds it with GetComponentInChildren from
        // the land.
        LandUnLockControl unLock = show.WaitLockLand.AddComponent<LandUnLockControl>();
        unLock.position = position;
        unLock.mLandData = data;
        unLock.landAnim = anim;
        unLock.unLockNameTv = child(show.WaitLockLand, "name").AddComponent<Text>();
        unLock.videoIconImg = child(show.WaitLockLand, "videoIcon").AddComponent<Image>();

        LandPlantControl plant = show.LockLandUnPlant.AddComponent<LandPlantControl>();
        plant.position = position;
        plant.mLandData = data;

        // Fruit_Time writes its countdown into this time text, which Program prints for a growing
        // land.
        show.LockLandPlant.AddComponent<Fruit_Time>().timeTv = child(show.LockLandPlant, "time").AddComponent<Text>();

        LandRewardControl reward = show.LockLandPlantReward.AddComponent<LandRewardControl>();
        reward.position = position;
        reward.mLandData = data;
        reward.getFruit = hidden(show.LockLandPlantReward, "getFruit");
        reward.getFruit2 = hidden(show.LockLandPlantReward, "getFruit2");

        // The tip starts hidden; playUnLockTipAnim switches it on by coin count.
        anim.unLockTip = hidden(land, "unLockTip").AddComponent<UnLockTipAnim>();
        return land;
    }

    static GameObject child(GameObject parent, string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform);
        return obj;
    }

    /// <summary>
    /// The object is deactivated before any component is added, so components added later wait
    /// until activation for their Awake and OnEnable.
    /// </summary>
    static GameObject hidden(GameObject parent, string name)
    {
        GameObject obj = child(parent, name);
        obj.SetActive(false);
        return obj;
    }

    static GameObject panel(GameObject land, string name)
    {
        GameObject obj = child(land, name);
        obj.AddComponent<CanvasGroup>();
        return obj;
    }
}
