/*
 * Mirrors the game speed on this object's Animator through its "speed" float parameter. The
 * current GameSpeedChanger.TotalFactor is applied when the object starts or is re-enabled, and
 * later speed-factor events are followed while it is enabled.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimationSpeedUpdater : MonoBehaviour
{
    private Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();

        if (GameSpeedChanger.Instance != null)
        {
            updateAnimationSpeed(1, GameSpeedChanger.Instance.TotalFactor);
        }
    }
    
    /// <summary>
    /// Runs again on re-enable so that a pooled object picks up the factor reached while it was
    /// inactive, and listens to the changes again.
    /// </summary>
    private void OnEnable()
    {
        if (GameSpeedChanger.Instance != null)
        {
            updateAnimationSpeed(1, GameSpeedChanger.Instance.TotalFactor);
        }
        EventManager.SubscribeToEventUpdateSpeedFactor(updateAnimationSpeed);
    }
    
    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventUpdateSpeedFactor(updateAnimationSpeed);        
    }

    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventUpdateSpeedFactor(updateAnimationSpeed);        
    }

    /// <summary>
    /// The first argument is ignored, and only the cumulative total factor is written to the
    /// parameter.
    /// </summary>
    private void updateAnimationSpeed(float speedFactor, float totalFactor)
    {
        // OnEnable runs before Start on the first activation, so the Animator may not be cached
        // yet when this is first called.
        if (anim == null)
        {
            anim = GetComponent<Animator>();            
        }
        
        try
        {
            anim.SetFloat("speed", totalFactor);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
}
