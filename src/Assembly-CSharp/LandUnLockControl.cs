/*
 * Drives a locked plot's unlock button. Start labels it with the plot name, hiding the video icon
 * when no ad is needed, and the tip animation replays on every coin change. A tap unlocks at once,
 * or, when targetVideoNum is above zero, starts the ad flow, whose success broadcast from
 * LandListEvent calls setUnLockLand by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandUnLockControl : MonoBehaviour {

    public int position = -1;
    public Text unLockPriceTv;
    public Text unLockNameTv;
    public Image videoIconImg;
    LandListEvent landEvent;
    FarmControl landFarm;
    public LandDataControl mLandData;
    public LandAnimationControl landAnim;
    // Start is called before the first frame update
    void Awake() {
        landEvent = GameObject.Find("Form_land")?.GetComponent<LandListEvent>();
        landFarm = GameObject.Find("Form_land")?.GetComponent<FarmControl>();
    }

    void Start()
    {
        CoinNumControl.GetIns().OnVariableChange += coinChange;
        if (position != -1) {
            if (mLandData.getMyLandEntity.targetVideoNum > 0)
            {
                // The name goes on a second line only when the video icon stays visible.
                unLockNameTv.text = System.Environment.NewLine + "解锁" + mLandData.getMyLandEntity.name;
            }
            else
            {
                videoIconImg.gameObject.SetActive(false);
                unLockNameTv.text = "解锁" + mLandData.getMyLandEntity.name;
            }
            coinChange(CoinNumControl.GetIns().getMyCoin);//更新金币
        }
    }

    /// <summary>
    /// The coin amount is ignored; any change just replays the tip animation.
    /// </summary>
    private void coinChange(int num)
    {
        if (position != -1)
        {
            landAnim.playUnLockTipAnim();
        }
    }

    //解锁土地
    public void onClickUnLockPlant()
    {

        if (position != -1)
        {
            landFarm.setOnclickLandId = position;
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            if (mLandData.getMyLandEntity.targetVideoNum > 0)
            {//当前土地解锁需要看视频
                landEvent.lookAdVideoUnlockLand();
            }
            else
            {
                setUnLockLand();
            }
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("unlock_" + (position + 1),
                "点击解锁_" + (position + 1));
        }
    }

    public void setUnLockLand() {
        // On success the unlock is sent as action 1 and the dialog shows the 1-based plot number.
        if (mLandData.setAdVideoLockLandData(position))
        {
            Debug.Log("解锁成功" + position);
            landEvent.updateLandList(1, position, 0);
            mLandData.updateMyLand();
            GameObject.Find("dialog").GetComponent<DialogControl>().showJieSuoDiKuai(position + 1);
        }
        else
        {
            Debug.Log("解锁失败" + position);
        }
    }
}
