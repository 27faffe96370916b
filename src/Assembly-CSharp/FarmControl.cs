/*
 * Only stores the last tapped land id, which is -1 until one is set.
 */
using UnityEngine;

public class FarmControl : MonoBehaviour {

    private int mOnclickLandId = -1;

    //最后点击的地块
    public int setOnclickLandId {
        get { return mOnclickLandId; }
        set { mOnclickLandId = value; }
    }
}
