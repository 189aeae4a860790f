using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    [SerializeField] private float duration;

    private UIHsvModifier modifier;

    /// <summary>
    /// The value rises to 0.5 and the second step holds it there; the yoyo loop then plays both
    /// back to the start value, so the colour keeps pulsing.
    /// </summary>
    private void Start()
    {
        modifier = GetComponent<UIHsvModifier>();
        var seq = DOTween.Sequence();
        seq.Append(DOTween.To( () => modifier.value, x => modifier.value = x, 0.5f, duration));
        
        seq.Append(DOTween.To( () => modifier.value, x => modifier.value = x, 0.5f, duration))
            .SetLoops(-1, LoopType.Yoyo);

    }

    
}
