/*
 * Pulses the object's scale forever between its starting scale and that scale times multipler,
 * each half lasting duration seconds with the chosen ease; each tween's completion starts the
 * opposite one.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleInAndOut : MonoBehaviour
{
    [SerializeField] private float duration;
    [SerializeField] private float multipler;
    [SerializeField] private Ease ease;


    private Vector3 initScale;

    void Start()
    {
        initScale = this.transform.localScale;

        scaleIn();
    }

    private void scaleIn()
    {
        this.transform.DOScale(initScale * multipler, duration).SetEase(ease).OnComplete(
            delegate () { 
                scaleOut(); 
            });
    }
    private void scaleOut()
    {
        this.transform.DOScale(initScale, duration).SetEase(ease).OnComplete(
            delegate () {
                scaleIn();
            });
    }
}
