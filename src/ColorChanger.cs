using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine;

public class ColorChanger : MonoBehaviour
{
    [SerializeField] private float duration;

    private UIHsvModifier modifier;

    /// <summary>
    /// Both steps tween towards 0.5, so once the value reaches 0.5 the yoyo loop shows no further
    /// change.
    /// </summary>
    private void Start()
    {
        modifier = GetComponent<UIHsvModifier>();
        var seq = DG.Tweening.DOTween.Sequence();
        seq.Append(DG.Tweening.DOTween.To( () => modifier.value, x => modifier.value = x, 0.5f, duration));
        
        seq.Append(DG.Tweening.DOTween.To( () => modifier.value, x => modifier.value = x, 0.5f, duration))
            .SetLoops(-1, LoopType.Yoyo);

    }

    
}
