/*
 * Ties a land object to its entry in the shared land list through position and changes that entry
 * in place. Planting and unlocking check status and coins, then charge the price; harvesting needs
 * a ripe land and adds a fruit. These setters read the entry at their position argument, not the
 * component's own, and only harvesting refreshes the display.
 */
using UnityEngine;

public class LandDataControl : MonoBehaviour {

    public int position = -1;

    public LandEntity getMyLandEntity {
        get { return LandListDataControl.GetIns().getLandData(position); }
    }

    //刷新土地显示
    public void updateMyLand() {
        GetComponent<LandShowControl>().updateLand();
    }

    //种植: 已解锁未种植且金币足够
    public bool setPlantFruitData(int position) {
        LandEntity entity = LandListDataControl.GetIns().getLandData(position);
        if (entity.status != 1 || CoinNumControl.GetIns().getMyCoin < entity.seedPrice) {
            return false;
        }
        CoinNumControl.GetIns().getMyCoin -= entity.seedPrice;
        entity.status = 2;
        // Takes the first stage whose start exceeds fruitNum; e.g. starts 1 and 3 with 2 fruit
        // pick the second. With no stage above, countDownSecond keeps its old value.
        foreach (GrowEntity grow in entity.growList) {
            if (grow.start > entity.fruitNum) {
                entity.countDownSecond = grow.countdown;
                break;
            }
        }
        return true;
    }

    //生虫时间 不生虫为0
    public int setCreatWormTime() {
        if (LandListDataControl.GetIns().isCreatWorm(position)) {
            // The upper bound is exclusive, so the worm time lies from 1 to countDownSecond - 1.
            return Random.Range(1, getMyLandEntity.countDownSecond);
        }
        return 0;
    }

    //收获: 已成熟
    public bool setRewardFruitData(int position) {
        LandEntity entity = LandListDataControl.GetIns().getLandData(position);
        if (entity.status != 3) {
            return false;
        }
        entity.status = 1;
        entity.fruitNum++;
        updateMyLand();
        return true;
    }

    //解锁: 待解锁且金币足够
    public bool setAdVideoLockLandData(int position) {
        LandEntity entity = LandListDataControl.GetIns().getLandData(position);
        if (entity.status != 4 || CoinNumControl.GetIns().getMyCoin < entity.unlockPrice) {
            return false;
        }
        CoinNumControl.GetIns().getMyCoin -= entity.unlockPrice;
        entity.status = 1;
        return true;
    }
}
