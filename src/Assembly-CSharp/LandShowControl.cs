/*
 * Shows one of five state panels for a plot, picked by the LandEntity status. Panels switch
 * through their CanvasGroup instead of SetActive, so hidden panels stay active and their scripts
 * keep running. updateLand reads the entity from the LandDataControl on this object, updateLand2
 * takes one directly, and both use the unlocked look when it is null.
 */
using UnityEngine;

public class LandShowControl : MonoBehaviour {

    public GameObject UnLockLand;
    public GameObject WaitLockLand;
    public GameObject LockLandPlant;
    public GameObject LockLandPlantReward;
    public GameObject LockLandUnPlant;
    private CanvasGroup m_CanvasGroup;
    Fruit_Time time;
    LandDataControl mLandData;
    LandEntity entity;

    // Start is called before the first frame update
    void Start()
    {
        // The timer may be absent from the children; case 2 checks for that.
        time = GetComponentInChildren<Fruit_Time>();
        mLandData = GetComponent<LandDataControl>();
        updateLand();
    }

    public void updateLand() {
        entity = mLandData.getMyLandEntity;
        if (entity != null)
        {
            landType(entity.status, entity);
        }
        else
        {
            landType(-1, null);
        }
    }

    public void updateLand2(LandEntity bean) {
        entity = bean;
        if (entity != null)
        {
            landType(entity.status, entity);
        }
        else
        {
            landType(-1, null);
        }
    }

    //控制土地生长状态
    public void landType(int type, LandEntity en)
    {
        // Codes: 0 unlocked, 1 empty, 2 growing, 3 ready to harvest, 4 waiting to unlock; any
        // other value, including the -1 used for a null entity, gets the same panels as 0.
        switch (type)
        {
            case 0://已解锁
                showLand(UnLockLand);
                dissmissLand(WaitLockLand);
                dissmissLand(LockLandPlant);
                dissmissLand(LockLandUnPlant);
                dissmissLand(LockLandPlantReward);
                break;
            case 1://已解锁未种植
                showLand(LockLandUnPlant);
                dissmissLand(WaitLockLand);
                dissmissLand(LockLandPlant);
                dissmissLand(UnLockLand);
                dissmissLand(LockLandPlantReward);
                break;
            case 2://已解锁种植中
                showLand(LockLandPlant);
                dissmissLand(LockLandPlantReward);

                dissmissLand(WaitLockLand);
                dissmissLand(UnLockLand);
                dissmissLand(LockLandUnPlant);
                if (time != null)
                {
                    // Only the growing state gives the entity to the countdown timer; en is
                    // non-null here because a null entity maps to -1.
                    time.initTime(en);
                }
                break;
            case 3://已解锁已种果实
                showLand(LockLandPlantReward);

                dissmissLand(LockLandPlant);
                dissmissLand(WaitLockLand);
                dissmissLand(UnLockLand);
                dissmissLand(LockLandUnPlant);
                break;
            case 4://待解锁
                showLand(WaitLockLand);

                dissmissLand(UnLockLand);
                dissmissLand(LockLandPlant);
                dissmissLand(LockLandUnPlant);
                dissmissLand(LockLandPlantReward);
                break;
            default:
                Debug.Log("没有地块数据");
                showLand(UnLockLand);
                dissmissLand(WaitLockLand);
                dissmissLand(LockLandPlant);
                dissmissLand(LockLandUnPlant);
                dissmissLand(LockLandPlantReward);
                break;
        }
    }

    private void showLand(GameObject obj) {
        // Every panel needs a CanvasGroup, or this throws NullReferenceException.
        m_CanvasGroup = obj.GetComponent<CanvasGroup>();
        m_CanvasGroup.alpha = 1f;
        m_CanvasGroup.interactable = true;
        m_CanvasGroup.blocksRaycasts = true;
    }

    private void dissmissLand(GameObject obj) {
        m_CanvasGroup = obj.GetComponent<CanvasGroup>();
        m_CanvasGroup.alpha = 0f;
        m_CanvasGroup.interactable = false;
        m_CanvasGroup.blocksRaycasts = false;
    }
}
