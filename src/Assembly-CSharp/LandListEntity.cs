//土地列表数据
[System.Serializable]
public class LandListEntity
{
    /// <summary>
    /// The per-land entries; the other fields are list-wide settings.
    /// </summary>
    public LandEntity[] landList;
    public int rate;
    public int videoRate;
    public int stopConfigNum;
    public int currentWormNum;
    public int configNum;
    public float timeRate;
}
