//土地数据
[System.Serializable]
public class LandEntity
{
    public int id;
    public string name;
    public int unlockPrice;
    public int seedPrice;
    /// <summary>
    /// Seconds left to grow; Fruit_Time keeps it updated, rounded up, while the land is growing.
    /// </summary>
    public int countDownSecond;
    public int status;//0:未解锁 1:已解锁未种植 2:种植中 3:已成熟 4:待解锁
    public int cloudSecond;
    public int guideStatus;//0:显示引导
    public GrowEntity[] growList;
    /// <summary>
    /// Fruit harvested from this land; each harvest adds one.
    /// </summary>
    public int fruitNum;
    public int acceleratorsNum;
    public int targetVideoNum;
}
