/*
 * Plays each time the object is enabled: it grows to 1.2, then spins img five times while flying
 * to targetObj and shrinking to 0.8, then returns to its local origin and hides, so the next
 * enable starts from the same place.
 */
using DG.Tweening;
using UnityEngine;

public class LandPuzzleAnimation : MonoBehaviour
{
    public GameObject targetObj;//目标位置物体
    public GameObject img;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        transform.DOScale(1.2f, 0.5f).OnComplete(dissmissAnimation).SetEase(Ease.Linear);//Ease运动曲线
    }

    void dissmissAnimation()
    {
        Debug.Log("碎片放大完成");
        img.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.1f, RotateMode.FastBeyond360).SetLoops(5).SetEase(Ease.Linear);
        transform.DOMove(targetObj.transform.position, 0.5f).SetEase(Ease.Linear);
        transform.DOScale(0.8f, 0.5f).OnComplete(dissmissAnimation2).SetEase(Ease.Linear);
    }

    void dissmissAnimation2()
    {
        Debug.Log("碎片放大完成2");
        img.transform.DOKill(true);
        transform.localPosition = new Vector3(0, 0, 0);
        gameObject.SetActive(false);
    }
}
