/*
 * Holds the in-memory state for eight farm plots and the worm and ad odds, all parsed from one
 * land-list JSON string. saveLandListJson fills that state: it copies each LandEntity into
 * landDataList, pushes the fruit total and water-bottle count into CoinNumControl, sets the guide
 * flag and stores the string in PlayerPrefs. getLandData and getCloudTime reparse the last string
 * whenever a slot is still null, so they work before any save. isCreatWorm rolls the worm odds
 * and, past a threshold, stores whether killing that plot's worm needs a video ad, which
 * getKillWormIsShowAd later reads.
 */
using UnityEngine;

public class LandListDataControl
{
    /// <summary>
    /// PlayerPrefs key for the last JSON that parsed to a non-null entity; saveLandListJson returns
    /// whether this key exists.
    /// </summary>
    private string LAND_LIST_DATA_JSON = "LandListDataJson";
    private string[] landNameList = { "红玫瑰", "紫玫瑰", "铃兰", "菊花", "蝴蝶兰", "郁金香", "风信子", "七色花" };
    /// <summary>
    /// Fallback JSON, replaced by every saveLandListJson call and reparsed when a slot is empty.
    /// With this data the fruit total is 3 + 1 = 4 and configNum is 10, so isCreatWorm never rolls
    /// until the total reaches 10. It has no videoRate, stopConfigNum or currentWormNum, so those
    /// keep LandListEntity's own defaults.
    /// </summary>
    private string landListJson = "{\"landList\":[{\"id\":1,\"name\":\"烤串\",\"unlockPrice\":0,\"seedPrice\":5,\"profit\":7,\"second\":0,\"countDownSecond\":0,\"status\":1,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":60},{\"start\":41,\"countdown\":120},{\"start\":51,\"countdown\":300},{\"start\":61,\"countdown\":600},{\"start\":71,\"countdown\":960},{\"start\":81,\"countdown\":1320},{\"start\":91,\"countdown\":1920},{\"start\":101,\"countdown\":2700},{\"start\":100000,\"countdown\":3600}],\"fruitNum\":3,\"acceleratorsNum\":2,\"targetVideoNum\":0,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":2,\"name\":\"煎饼\",\"unlockPrice\":5,\"seedPrice\":10,\"profit\":16,\"second\":0,\"countDownSecond\":47,\"status\":2,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":180},{\"start\":41,\"countdown\":360},{\"start\":51,\"countdown\":600},{\"start\":61,\"countdown\":960},{\"start\":71,\"countdown\":1320},{\"start\":81,\"countdown\":1920},{\"start\":91,\"countdown\":2700},{\"start\":101,\"countdown\":3600},{\"start\":100000,\"countdown\":4500}],\"fruitNum\":1,\"acceleratorsNum\":2,\"targetVideoNum\":0,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":3,\"name\":\"糖果\",\"unlockPrice\":10,\"seedPrice\":20,\"profit\":32,\"second\":0,\"countDownSecond\":0,\"status\":4,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":300},{\"start\":41,\"countdown\":600},{\"start\":51,\"countdown\":960},{\"start\":61,\"countdown\":1320},{\"start\":71,\"countdown\":1920},{\"start\":81,\"countdown\":2700},{\"start\":91,\"countdown\":3600},{\"start\":101,\"countdown\":4500},{\"start\":100000,\"countdown\":5400}],\"fruitNum\":0,\"acceleratorsNum\":2,\"targetVideoNum\":1,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":4,\"name\":\"甜品\",\"unlockPrice\":50,\"seedPrice\":30,\"profit\":52,\"second\":0,\"countDownSecond\":0,\"status\":0,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":600},{\"start\":41,\"countdown\":960},{\"start\":51,\"countdown\":1320},{\"start\":61,\"countdown\":1920},{\"start\":71,\"countdown\":2700},{\"start\":81,\"countdown\":3600},{\"start\":91,\"countdown\":4500},{\"start\":101,\"countdown\":5400},{\"start\":100000,\"countdown\":7200}],\"fruitNum\":0,\"acceleratorsNum\":2,\"targetVideoNum\":1,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":5,\"name\":\"炸鸡\",\"unlockPrice\":100,\"seedPrice\":50,\"profit\":80,\"second\":0,\"countDownSecond\":0,\"status\":0,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":960},{\"start\":41,\"countdown\":1320},{\"start\":51,\"countdown\":1920},{\"start\":61,\"countdown\":2700},{\"start\":71,\"countdown\":3600},{\"start\":81,\"countdown\":4500},{\"start\":91,\"countdown\":5400},{\"start\":101,\"countdown\":7200},{\"start\":100000,\"countdown\":9000}],\"fruitNum\":0,\"acceleratorsNum\":2,\"targetVideoNum\":1,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":6,\"name\":\"冰淇淋\",\"unlockPrice\":200,\"seedPrice\":100,\"profit\":144,\"second\":0,\"countDownSecond\":0,\"status\":0,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":1320},{\"start\":41,\"countdown\":1920},{\"start\":51,\"countdown\":2700},{\"start\":61,\"countdown\":3600},{\"start\":71,\"countdown\":4500},{\"start\":81,\"countdown\":5400},{\"start\":91,\"countdown\":7200},{\"start\":101,\"countdown\":9000},{\"start\":100000,\"countdown\":10800}],\"fruitNum\":0,\"acceleratorsNum\":2,\"targetVideoNum\":1,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":7,\"name\":\"奶茶\",\"unlockPrice\":300,\"seedPrice\":200,\"profit\":256,\"second\":0,\"countDownSecond\":0,\"status\":0,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":1920},{\"start\":41,\"countdown\":2400},{\"start\":51,\"countdown\":3000},{\"start\":61,\"countdown\":3600},{\"start\":71,\"countdown\":4500},{\"start\":81,\"countdown\":5400},{\"start\":91,\"countdown\":7200},{\"start\":101,\"countdown\":9000},{\"start\":100000,\"countdown\":10800}],\"fruitNum\":0,\"acceleratorsNum\":2,\"targetVideoNum\":1,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0},{\"id\":8,\"name\":\"小龙虾\",\"unlockPrice\":500,\"seedPrice\":300,\"profit\":388,\"second\":0,\"countDownSecond\":0,\"status\":0,\"seedNum\":0,\"cloudSecond\":10,\"acceleratorsSecond\":20,\"guideStatus\":1,\"growList\":[{\"start\":31,\"countdown\":3600},{\"start\":41,\"countdown\":4500},{\"start\":51,\"countdown\":5400},{\"start\":61,\"countdown\":6300},{\"start\":71,\"countdown\":7200},{\"start\":81,\"countdown\":8100},{\"start\":91,\"countdown\":9000},{\"start\":101,\"countdown\":9900},{\"start\":100000,\"countdown\":10800}],\"fruitNum\":0,\"acceleratorsNum\":2,\"targetVideoNum\":1,\"currentVideoNum\":0,\"stopSecond\":0,\"suspend\":0}],\"rate\":10,\"configNum\":10,\"timeRate\":0.5}";
    /// <summary>
    /// Indexed by 0-based plot position and fixed at 8 slots, so a landList longer than 8 throws
    /// IndexOutOfRangeException in saveLandListJson.
    /// </summary>
    LandEntity[] landDataList = new LandEntity[8];

    private bool isShowGuide = false;
    /// <summary>
    /// Worm odds in percent, applied in 5% steps by IsHitProbability; comes from the JSON rate
    /// field.
    /// </summary>
    private int wormRate = 0;
    /// <summary>
    /// Minimum total fruit count before worms can appear at all; comes from configNum.
    /// </summary>
    private int safetyFruitNum = 0;
    /// <summary>
    /// Percent chance, in 5% steps, that killing a worm needs a video ad.
    /// </summary>
    private int videoAdRate = 0;
    private int mStopConfigNum = 0;
    /// <summary>
    /// Counted in memory by isCreatWorm and reset from the JSON on every save.
    /// </summary>
    private int mCurrentWormNum = 0;
    private float mTimeRate = 0.5f;

    private static LandListDataControl instance;
    /// <summary>
    /// Creates the shared instance on first call; every land screen reads and writes the same
    /// landDataList through it.
    /// </summary>
    public static LandListDataControl GetIns()
    {
        if (instance == null)
        {
            instance = new LandListDataControl();
        }
        return instance;
    }

    //保存土地数据
    public bool saveLandListJson(string json)
    {
        // The field is replaced before parsing, so even a string that parses to null becomes the
        // fallback that getLandData later reparses.
        landListJson = json;
        LandListEntity landListEntity = JsonUtility.FromJson<LandListEntity>(json);
        if (landListEntity != null)
        {
            wormRate = landListEntity.rate;
            videoAdRate = landListEntity.videoRate;
            mStopConfigNum = landListEntity.stopConfigNum;
            mCurrentWormNum = landListEntity.currentWormNum;
            safetyFruitNum = landListEntity.configNum;
            mTimeRate = landListEntity.timeRate;
            Debug.Log("初始化");
            // Sum of fruitNum over all plots; the built-in JSON gives 3 + 1 + 0 for the rest = 4.
            int fruitAllNum = 0;
            for (int i = 0; i < landListEntity.landList.Length; i++)
            {
                // Slots past landList.Length are not cleared, so a shorter list keeps entries from
                // an earlier save.
                landDataList[i] = landListEntity.landList[i];
                fruitAllNum += landListEntity.landList[i].fruitNum;
                //设置第五块地引导是否已完成  目前判断条件为第二块地是否解锁
                if (landListEntity.landList[i].id == 2 && landListEntity.landList[i].status != 4)
                {
                    PlayerPrefs.SetInt("DDHY_GUIDE_FIVE", 1);
                }
            }
            CoinNumControl.GetIns().getMyAllFruit = fruitAllNum;//保存当前持有果实总数
            // The water-bottle count is read from the first plot only, so an empty landList throws
            // here.
            CoinNumControl.GetIns().getMyWaterBottle = landListEntity.landList[0].acceleratorsNum;

            // The flag is only switched on here, from plot 0's guideStatus == 0; once true, later
            // saves leave it on, and UserGuide.setStep4 turns it off.
            if (!getIsShowGuide && landDataList[0] != null) {
                if (landDataList[0].guideStatus == 0)
                {
                    getIsShowGuide = true;
                }
                else {
                    getIsShowGuide = false;
                }
            }
            // Stored only when parsing gave a non-null entity.
            PlayerPrefs.SetString(LAND_LIST_DATA_JSON, json);
        }
        // True whenever any earlier save stored the key, even if this call's JSON parsed to null.
        return PlayerPrefs.HasKey(LAND_LIST_DATA_JSON);
    }

    //获取第position块地的数据
    public LandEntity getLandData(int position)
    {
        // A null slot triggers a reparse of landListJson; a position outside 0..7 throws, and the
        // result stays null if the JSON has fewer plots.
        if (landDataList[position] == null)
        {
            saveLandListJson(landListJson);
        }
        return landDataList[position];
    }

    //获取云彩生长速度
    public int getCloudTime()
    {
        if (landDataList[0] == null)
        {
            saveLandListJson(landListJson);
        }
        // Covers JSON that parsed to null; 10 seconds is then used, the same as the built-in
        // cloudSecond.
        if (landDataList[0] == null)
        {
            return 10;
        }
        else
        {
            return landDataList[0].cloudSecond;
        }
    }

    //用户是否显示引导
    public bool getIsShowGuide
    {
        set { isShowGuide = value; }
        get { return isShowGuide; }
    }

    /// <summary>
    /// Time multiplier from the JSON timeRate; 0.5 before any save.
    /// </summary>
    public float getTimeRate
    {
        get { return mTimeRate; }
    }

    /// <summary>
    /// Worms can only appear once the fruit total in CoinNumControl reaches safetyFruitNum. Each
    /// worm raises mCurrentWormNum, and once it exceeds mStopConfigNum a fresh ad decision is
    /// stored for that position; with a stop number of 2, the third worm onward rolls the ad odds.
    /// </summary>
    public bool isCreatWorm(int position)
    {
        bool isWorm = false;//是否生虫
        Debug.Log("CoinNumControl.GetIns().getMyAllFruit" + CoinNumControl.GetIns().getMyAllFruit);
        if (CoinNumControl.GetIns().getMyAllFruit >= safetyFruitNum)
        {//如果当前持有空白果实总数 大于安全果实数量时才有几率生虫
            isWorm = IsHitProbability(wormRate);
        }
        if (isWorm) {
            //生虫了 超过配置数量后计算消灭虫子是否需要带广告
            mCurrentWormNum++;
            if (mCurrentWormNum> mStopConfigNum)
            {
                saveKillWormIsShowAd(position);
            }
        }
        return isWorm;
    }

    /// <summary>
    /// 是否生成虫
    /// </summary>
    /// <param name="probabilityNum">概率值：100确定会生成虫  0：不会生成虫</param>
    /// <returns></returns>
    private bool IsHitProbability(int probabilityNum)
    {
        // Integer division turns the percent into 0..20 true slots out of 20: 10 gives 2 slots
        // (10%), 7 gives 1 slot (5%), 0 or less never hits and 100 always hits; above 104, num
        // exceeds 20 and the loop throws.
        int num = probabilityNum / 5;
        bool[] boolRandom = new bool[20];
        for (int i = 0; i < num; i++)
        {
            boolRandom[i] = true;
        }
        // Random.Range with int arguments excludes the upper bound, so the index is 0..19.
        return boolRandom[Random.Range(0, boolRandom.Length)];
    }

    //设置消灭虫子是否看视频广告
    public void saveKillWormIsShowAd(int position)
    {
        // A hit stores 0 (ad required) and a miss stores 1, under a key ending in the 0-based
        // position.
        if (IsHitProbability(videoAdRate))
        {
            PlayerPrefs.SetInt("IS_AD_KILL_WORM" + position, 0);
        }
        else
        {
            PlayerPrefs.SetInt("IS_AD_KILL_WORM" + position, 1);
        }
    }

    //获取消灭虫子是否看视频广告
    public bool getKillWormIsShowAd(int position)
    {
        // An absent key defaults to 1, so a plot with no stored decision never requires the ad.
        int isShow = PlayerPrefs.GetInt("IS_AD_KILL_WORM" + position, 1);
        if (isShow == 0) {
            return true;
        }
        else {
            return false;
        }
    }
}
