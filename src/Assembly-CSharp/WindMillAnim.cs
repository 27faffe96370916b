using DG.Tweening;
using UnityEngine;

public class WindMillAnim : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // SetLoops(-1) repeats forever, giving one full turn every half second.
        transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);
    }
}
