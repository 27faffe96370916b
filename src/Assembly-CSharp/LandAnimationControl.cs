/*
 * Shows the land's unlock tip only when the land has an entry and the coins reach its unlockPrice;
 * e.g. 100 coins against a price of 100 shows it, and 99 hides it.
 */
using UnityEngine;

public class LandAnimationControl : MonoBehaviour {

    public UnLockTipAnim unLockTip;
    public LandDataControl mLandData;

    //金币足够解锁时显示解锁提示
    public void playUnLockTipAnim() {
        LandEntity entity = mLandData.getMyLandEntity;
        unLockTip.gameObject.SetActive(entity != null && CoinNumControl.GetIns().getMyCoin >= entity.unlockPrice);
    }
}
