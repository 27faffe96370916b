/*
 * Handles a tap on a plot's plant button: it records the plot, plays the click sound, logs an
 * analytics event and asks LandDataControl to plant. Success refreshes the plot, moves the guide
 * on and sends action 4 with the worm time; failure opens the seed-shortage dialog.
 */
using UnityEngine;

public class LandPlantControl: MonoBehaviour {

    public int position = -1;
    LandListEvent landEvent;
    FarmControl landFarm;
    public LandDataControl mLandData;

    void Awake() {
        landEvent = GameObject.Find("Form_land")?.GetComponent<LandListEvent>();
        landFarm = GameObject.Find("Form_land")?.GetComponent<FarmControl>();
    }

    //种植果实
    public void onClickPlantFruit() {
        // -1 marks a control with no assigned position; taps on it are ignored.
        if (position != -1) {
            landFarm.setOnclickLandId = position;
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_" + (position + 1), "生产id_" + (position + 1));
            if (mLandData.setPlantFruitData(position))
            {
                int time = mLandData.setCreatWormTime();
                Debug.Log("种植水果成功");
                mLandData.updateMyLand();
                GameObject.Find("guideParent").GetComponent<UserGuide>().setStep1();
                // Only the third plot, position 2, checks the step 6 hint.
                if (position == 2) {
                    GameObject.Find("guideParent").GetComponent<UserGuide>().setStep6(false);
                }
                landEvent.updateLandList(4, position, time);
            }
            else {
                Debug.Log("种植水果失败 种子不足");
                GameObject.Find("dialog").GetComponent<DialogControl>().showSeedNotEnough(position+1, mLandData.getMyLandEntity.seedPrice, CoinNumControl.GetIns().getSubSeedVideoNum);
            }
        }
    }
}
