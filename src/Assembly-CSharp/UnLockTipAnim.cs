using UnityEngine;

/// <summary>
/// Start is empty, so attaching this component does nothing.
/// </summary>
public class UnLockTipAnim : MonoBehaviour {

    // Start is called before the first frame update
    void Start()
    {
    }
}
