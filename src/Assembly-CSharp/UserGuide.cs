/*
 * Runs the first-play tutorial and three one-time hints by toggling step objects. The main
 * tutorial (steps 0 to 4) runs only while LandListDataControl's guide flag is on, which
 * saveLandListJson sets from the first plot, so that save must come before Start calls setStep0.
 * Planting calls setStep1, harvesting calls setStep3, and setStep4 ends the tutorial, turns the
 * flag off and notifies Android. Hints 5, 6 and 7 keep their state in PlayerPrefs, where -1 means
 * never set and 1 means done.
 */
using UnityEngine;

public class UserGuide : MonoBehaviour {

    public GameObject guideBg;
    public GameObject guideHand;
    public GameObject guideUpHand;
    public GameObject step1;
    public GameObject step2;
    public GameObject step3;
    public GameObject step4;
    public GameObject step5;
    public GameObject step6;
    public GameObject step7;
    public GameObject redpack;
    /// <summary>
    /// Becomes true once the tutorial is skipped or reaches step 4; after that setStep1 to setStep3
    /// return early.
    /// </summary>
    private bool isShow = false;
    private string guide5Key = "DDHY_GUIDE_FIVE";
    private string guide6Key = "DDHY_GUIDE_SIX";
    private string guide7Key = "DDHY_GUIDE_SEVEN";

    // Start is called before the first frame update
    void Start()
    {
        setStep0();
    }

    /**
     * 步骤0：种下种子手指
     * 步骤1：成熟恭喜获得手指
     * 步骤2：收获提示
     */
    public void setStep0() {
        if (!LandListDataControl.GetIns().getIsShowGuide)
        {
            // With no tutorial, the step 5 hint can show right away.
            isShow = true;
            setStep5(false);
        }
        else {
            if (isShow)
            {
                return;
            }
            redpack.SetActive(false);
            guideBg.SetActive(true);
            guideHand.SetActive(true);
            step1.SetActive(true);
            guideUpHand.SetActive(false);
            step2.SetActive(false);
            step3.SetActive(false);
            step4.SetActive(false);
        }
    }

    /**
     * 步骤6：烤串种子不足以解锁砖石
     */
    public void setStep6(bool isSetKey)
    {
        if (isSetKey)
        {
            PlayerPrefs.SetInt(guide6Key, 1);
            step6.SetActive(false);
            int step7Key = PlayerPrefs.GetInt(guide7Key, -1);
            if (step7Key == 0) {
                setStep7(false);
            }
        }
        else {
            int step6Key = PlayerPrefs.GetInt(guide6Key, -1);
            // The step 6 hint waits while step 4 is on screen and never returns once its key is
            // set.
            if (!step4.activeSelf && step6Key == -1)
            {
                step6.SetActive(true);
            }
        }
    }

    /**
     * 步骤7：碎片解锁
     */
    public void setStep7(bool isSetKey)
    {
        if (isSetKey)
        {
            PlayerPrefs.SetInt(guide7Key, 1);
            step7.SetActive(false);
        }
        else {
            int step7Key = PlayerPrefs.GetInt(guide7Key, -1);
            if (step7Key == -1)
            {
                int step6Key = PlayerPrefs.GetInt(guide6Key, -1);
                if (step6Key == -1)
                {//两个引导都没有显示过
                    // Only records 0 as pending; this branch never shows step7.
                    PlayerPrefs.SetInt(guide7Key, 0);
                }
            }
        }
    }

    public void setStep1()
    {
        if (!LandListDataControl.GetIns().getIsShowGuide)
        {
            return;
        }
        if (isShow)
        {
            return;
        }
        step1.SetActive(false);
        step2.SetActive(true);
        step3.SetActive(false);
        step4.SetActive(false);
    }

    public void setStep2()
    {
        if (!LandListDataControl.GetIns().getIsShowGuide)
        {
            return;
        }
        if (isShow)
        {
            return;
        }
        step1.SetActive(false);
        step2.SetActive(false);
        step3.SetActive(true);
        step4.SetActive(false);
    }

    public void setStep3()
    {
        if (!LandListDataControl.GetIns().getIsShowGuide)
        {
            return;
        }
        if (isShow)
        {
            return;
        }
        isShow = true;
        guideBg.SetActive(false);
        step1.SetActive(false);
        step2.SetActive(false);
        step3.SetActive(false);
        guideHand.SetActive(false);
        guideUpHand.SetActive(true);
        redpack.SetActive(true);
        step4.SetActive(true);
    }

    public void setStep4()
    {
        step1.SetActive(false);
        step2.SetActive(false);
        step3.SetActive(false);
        guideUpHand.SetActive(false);
        step4.SetActive(false);
        // Clears the shared flag, so setStep0 and setStep1 to setStep3 treat the tutorial as
        // finished from now on.
        LandListDataControl.GetIns().getIsShowGuide = false;
        setStep5(false);
        GameObject.Find("GameManager").GetComponent<UnityToAndroid>().guideOverPlayPlyBox();
    }

    public void setStep5(bool isSetKey) {
        if (isSetKey)
        {
            PlayerPrefs.SetInt(guide5Key, 1);
            step5.SetActive(false);
        }
        else
        {
            // saveLandListJson also sets this key to 1 once plot id 2 leaves status 4, which keeps
            // the hint hidden.
            int step5Key = PlayerPrefs.GetInt(guide5Key, -1);
            if (step5Key == -1)
            {
                step5.SetActive(true);
            }
        }
    }
}
