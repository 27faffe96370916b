/*
 * Runs a growing land's countdown on its panel. initTime copies countDownSecond; then each frame
 * while the land is in status 2, Update subtracts the frame time, writes the rounded-up seconds
 * back to the land and shows them as mm:ss. At zero the land turns ripe (status 3), its display is
 * refreshed and the guide moves on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fruit_Time : MonoBehaviour {

    public Text timeTv;
    LandEntity mEntity;
    float mSecond;

    //开始生长倒计时
    public void initTime(LandEntity entity) {
        mEntity = entity;
        mSecond = entity.countDownSecond;
        showTime();
    }

    // Update is called once per frame
    void Update()
    {
        if (mEntity == null || mEntity.status != 2)
        {
            return;
        }
        mSecond -= Time.deltaTime;
        if (mSecond > 0)
        {
            showTime();
            return;
        }
        Debug.Log("果实成熟" + mEntity.id);
        mEntity.countDownSecond = 0;
        mEntity.status = 3;
        GetComponentInParent<LandShowControl>().updateLand();
        GameObject.Find("guideParent").GetComponent<UserGuide>().setStep2();
    }

    private void showTime() {
        mEntity.countDownSecond = (int)System.Math.Ceiling(mSecond);
        // e.g. 61.3 seconds left rounds up to 62 and shows 01:02.
        timeTv.text = (mEntity.countDownSecond / 60).ToString("00") + ":" + (mEntity.countDownSecond % 60).ToString("00");
    }
}
