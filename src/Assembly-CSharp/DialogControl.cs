/*
 * Shows two popups by filling a text and activating the object that carries it; nothing here hides
 * them. showJieSuoDiKuai reads the land list at landId - 1, so id 1 names the land at position 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogControl : MonoBehaviour {

    public Text seedNotEnoughTv;
    public Text jieSuoDiKuaiTv;

    //种子不足弹窗
    public void showSeedNotEnough(int landId, int seedPrice, int videoNum) {
        seedNotEnoughTv.text = "地块" + landId + "种子需要" + seedPrice + "金币 剩余视频次数" + videoNum;
        seedNotEnoughTv.gameObject.SetActive(true);
    }

    //解锁地块弹窗
    public void showJieSuoDiKuai(int landId) {
        jieSuoDiKuaiTv.text = "解锁" + LandListDataControl.GetIns().getLandData(landId - 1).name;
        jieSuoDiKuaiTv.gameObject.SetActive(true);
    }
}
