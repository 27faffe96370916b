/// <summary>
/// Holds the coin, fruit, water-bottle and seed-video counts in one lazily made shared instance, so
/// every caller of GetIns reads and writes the same numbers. Only the coin setter raises
/// OnVariableChange, passing the new value, so a listener sees each coin change but none of the
/// others. The fruit total grows by one through addMyAllFruit or is assigned directly. No value is
/// checked, so any int, negative included, is kept.
/// </summary>
public class CoinNumControl
{
    private int mCoin = 0;
    private int mAllFruit = 0;
    private int mWaterBottle = 0;
    private int mSubSeedVideoNum = 0;

    public delegate void OnCoinNumChangeDelegate(int num);
    public event OnCoinNumChangeDelegate OnVariableChange;

    private static CoinNumControl instance;
    public static CoinNumControl GetIns()
    {
        if (instance == null)
        {
            instance = new CoinNumControl();
        }
        return instance;
    }

    //金币数量 修改后通知
    public int getMyCoin
    {
        get { return mCoin; }
        set
        {
            mCoin = value;
            OnVariableChange?.Invoke(mCoin);
        }
    }

    //持有果实总数
    public int getMyAllFruit
    {
        get { return mAllFruit; }
        set { mAllFruit = value; }
    }

    //加速剂数量
    public int getMyWaterBottle
    {
        get { return mWaterBottle; }
        set { mWaterBottle = value; }
    }

    //剩余看视频领种子次数
    public int getSubSeedVideoNum
    {
        get { return mSubSeedVideoNum; }
        set { mSubSeedVideoNum = value; }
    }

    public void addMyAllFruit()
    {
        mAllFruit++;
    }
}
