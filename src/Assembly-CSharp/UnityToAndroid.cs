/*
 * Forwards two events to the Android activity, which Awake fetches once from
 * UnityPlayer.currentActivity. Each call is wrapped in try/catch, so a failing call, or a null
 * mainActivity left by a failed Awake, only logs the error and the game carries on.
 */
using UnityEngine;

public class UnityToAndroid : MonoBehaviour {

    private AndroidJavaObject mainActivity;
    void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    //统计事件
    public void onEventUtil(string eventId, string label) {
        try
        {
            Debug.Log("统计事件" + eventId + label);
            mainActivity.Call("onEventUtil", eventId, label);
        }
        catch (System.Exception e)
        {
            Debug.Log("onEventUtil ERROR" + e.Message);
        }
    }

    //引导结束 播放宝箱
    public void guideOverPlayPlyBox() {
        try
        {
            mainActivity.Call("guideOverPlayPlyBox");
        }
        catch (System.Exception e)
        {
            Debug.Log("guideOverPlayPlyBox ERROR" + e.Message);
        }
    }
}
