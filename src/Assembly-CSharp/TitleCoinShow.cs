using UnityEngine;
using UnityEngine.UI;

public class TitleCoinShow : MonoBehaviour {

    public Text coinNumTv;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes every frame, so a coin change shows within one frame without an event.
        coinNumTv.text = CoinNumControl.GetIns().getMyCoin.ToString();
    }
}
