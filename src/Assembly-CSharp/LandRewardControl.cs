/*
 * Handles a tap on a plot's harvest button and keeps a fruit counter loaded from the plot's entity
 * in Start. A harvest accepted by LandDataControl adds one to that counter and to the
 * CoinNumControl total, shows the fruit effect, ends the guide via setStep3 and sends action 3.
 */
using UnityEngine;

public class LandRewardControl : MonoBehaviour {

    private int fruitNum;
    public GameObject getFruit;
    public GameObject getFruit2;
    public int position = -1;
    public LandDataControl mLandData;
    FarmControl landFarm;

    void Awake() {
        landFarm = GameObject.Find("Form_land")?.GetComponent<FarmControl>();
    }

    // Start is called before the first frame update
    void Start()
    {
        updateFruitNum();
    }

    public int getFruitNum {
        get { return fruitNum;}
    }

    public void updateFruitNum () {
        if (position != -1)
        {
            fruitNum = mLandData.getMyLandEntity.fruitNum;
        }
    }

    //收获果实
    public void onClickRewardFruit() {
        if (position != -1)
        {
            landFarm.setOnclickLandId = position;
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            GameObject.Find("GameManager").GetComponent<UnityToAndroid>().onEventUtil("click_reward_" + (position + 1), "收获id_" + (position + 1));
            if (mLandData.setRewardFruitData(position))
            {
                fruitNum++;
                CoinNumControl.GetIns().addMyAllFruit();
                getFruit.SetActive(true);
                GameObject.Find("guideParent").GetComponent<UserGuide>().setStep3();
                // If no Form_land object exists, the null-conditional skips the whole call chain,
                // so the harvest is not sent.
                GameObject.Find("Form_land")?.GetComponent<LandListEvent>().updateLandList(3, position,0);
                
            }
            else
            {
                Debug.Log("收获水果失败");
            }
        }
    }
}
