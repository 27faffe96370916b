/*
 * Sends land actions to the Android activity captured in Awake, turning each 0-based plot position
 * into a 1-based id for the Java method. updateLandList is the dispatcher used by the plant,
 * harvest and unlock controls, and the ad-unlock result returns through
 * lookAdVideoUnLockLandSuccess. Java exceptions are caught and only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LandListEvent : MonoBehaviour
{
    private AndroidJavaObject mainActivity;
    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void onClickTest() {
    }

    /// <summary>
    /// Action codes differ from the Java types: plant (4) is sent as type 2. Harvest also edits the
    /// order list with the 0-based position.
    /// </summary>
    public void updateLandList(int action, int id, int time) {
        switch(action){
            case 1://解锁地块
                syncServiceData(id + 1, 1, time);
                break;
            case 3://收获果实
                syncServiceData(id + 1, 3, time);
                GameObject.Find("orderview").GetComponent<OrderControl>().editHomeList(id);//编辑订单
                break;
            case 4://种植种子
                syncServiceData(id + 1, 2, time);
                break;
            case 5://观看广告清除虫子
                lookAdCleanWorm(id + 1);
                break;
            case -2://加速成功 调用中提供方法
                syncServiceAccelerateData(id + 1);
                break;
            case -1://游戏退出
                break;
            case 0://游戏启动
                break;
            default:
                break;
        }
    }

    private void syncServiceData(int id, int type, int time) {
            try
            {
                Debug.Log("同步解锁地块/种植种子/收获果实ID" + id + "TYPE" + type);
                mainActivity.Call("getUnlockLandNew", id, type, time);
            }
            catch (System.Exception e)
            {
                Debug.Log("getUnlockLand ERROR" + e.Message);
            }
    }

    private void syncServiceAccelerateData(int id)
    {
        try
        {
            Debug.Log("使用加速剂ID" + id);
            mainActivity.Call("getUseAcceleratorsSync", id);
        }
        catch (System.Exception e)
        {
            Debug.Log("getUseAcceleratorsSync ERROR" + e.Message);
        }
    }

    private void lookAdCleanWorm(int id)
    {
        try
        {
            // Subtracts the 1 added in updateLandList to read the same 0-based key that
            // saveKillWormIsShowAd wrote.
            bool adResult = LandListDataControl.GetIns().getKillWormIsShowAd(id - 1);
            mainActivity.Call("lookAdVideoCleanWorm", id, adResult);
        }
        catch (System.Exception e)
        {
            Debug.Log("lookAdVideoCleanWorm ERROR" + e.Message);
        }
    }

    public void lookAdVideoUnlockLand() {
        try
        {
            mainActivity.Call("lookAdVideoUnLockLand");
        }
        catch (System.Exception e)
        {
            Debug.Log("lookAdVideoUnlockLand ERROR" + e.Message);
            // If the ad call throws, the unlock still goes through by running the success path
            // directly.
            lookAdVideoUnLockLandSuccess();
        }
    }

    public void lookAdVideoUnLockLandSuccess() {
        StartCoroutine(syncUI());
    }

    IEnumerator syncUI()
    {
        yield return null; //yield return null，下次执行代码在一帧后执行，yield 在这里充当了一帧的作用
        // Reaches every component under the root, so each LandUnLockControl runs setUnLockLand for
        // its own position; DontRequireReceiver lets objects without that method pass silently.
        transform.root.BroadcastMessage("setUnLockLand", SendMessageOptions.DontRequireReceiver);
    }
}
