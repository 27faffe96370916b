/*
 * Writes a land's name and fruit count, e.g. "name x3", into the order text at the land's index,
 * so homeListTv needs an entry for every position used.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderControl : MonoBehaviour {

    public Text[] homeListTv;

    //首页订单 显示该地块持有的果实数
    public void editHomeList(int position) {
        LandEntity entity = LandListDataControl.GetIns().getLandData(position);
        homeListTv[position].text = entity.name + " x" + entity.fruitNum;
    }
}
