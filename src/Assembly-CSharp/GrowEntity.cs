//果实数量达到start前的生长时间
[System.Serializable]
public class GrowEntity
{
    /// <summary>
    /// When planting, the first stage whose start exceeds the land's fruitNum is chosen.
    /// </summary>
    public int start;
    /// <summary>
    /// The chosen stage's seconds are copied into countDownSecond.
    /// </summary>
    public int countdown;
}
