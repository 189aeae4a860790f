using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One tutorial step that fades in, waits a minimum time, then completes on a matching gesture or
/// by timeout.
/// </summary>
public class TutorialScene : MonoBehaviour
{
    [SerializeField] private TutorialSceneType tutorialSceneType;
    [SerializeField] private Direction[] gestures;
    [SerializeField] private float fadeDuration;
    [SerializeField] private TutorialManager tutorialManager;

    // Duration of visibility until tutorial phase is complete
    [SerializeField] private float minimumTimeOfVisibility;

    // Auto complete current tutorial after some time to activate next tutorial
    [SerializeField] private bool autoDisable;
    [SerializeField] private float autoDisableTime;

    private Canvas canvas;
    private CanvasGroup canvasGroup;

    private bool visibilityTimeReached;
    private bool sceneCompleted;

    private void Awake()
    {
        // The object needs a Canvas and a CanvasGroup; Awake fails without them.
        canvas = GetComponent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();

        // Fade tutorial to transparent
        canvasGroup.DOFade(0, 0);
        canvas.enabled = false;

        // Mark tutorial for the next round of playback
        sceneCompleted = false;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
        // Unsubscribing here stops the event from calling into a destroyed object.
        EventManager.UnsubscribeFromEventGestureDetected(onGestureDetected);
    }

    public void DisableScene()
    {
        if (!sceneCompleted)
        {
            sceneCompleted = true;
        }

        // Stopping coroutines keeps the auto-disable timer from reporting completion a second
        // time.
        EventManager.UnsubscribeFromEventGestureDetected(onGestureDetected);
        StopAllCoroutines();
        // The object is only deactivated after the fade ends.
        canvasGroup.DOFade(0, fadeDuration).OnComplete(delegate () { gameObject.SetActive(false); });
    }

    public void EnableScene()
    {
        // Both flags are reset so a scene can be shown again.
        sceneCompleted = false;
        visibilityTimeReached = false;

        // Activate subscription to event
        EventManager.SubscribeToEventGestureDetected(onGestureDetected);

        // Normalize tutorial for display
        canvasGroup.DOFade(0, 0).OnComplete(delegate () { canvas.enabled = true; });

        // Fade in tutorial
        canvasGroup.DOFade(1, fadeDuration).OnComplete(
            delegate () {
                // After showing tutorial, start timer of min visibility until tutorial is completed
                StartCoroutine(startVisibilityTimer());

                // After showing tutorial, start timer of AutoDisable while tutorial is completed and forwarded
                if (autoDisable)
                {
                    StartCoroutine(autoDisableCoroutine());
                }
            });

    }

    private void onGestureDetected(Direction direction)
    {
        // Gestures made before the minimum visibility time, or after completion, are ignored.
        if (visibilityTimeReached && !sceneCompleted)
        {
            foreach (var gesture in gestures)
            {
                if (gesture == direction)
                {
                    // Marked complete before notifying the manager so a repeated gesture cannot
                    // advance twice.
                    sceneCompleted = true;
                    tutorialManager.MovementCompleted(tutorialSceneType);
                    break;
                }
            }
        }
        return;
    }

    // Auto disable tutorial script
    private IEnumerator autoDisableCoroutine()
    {
        yield return new WaitForSeconds(autoDisableTime);

        // The timeout counts only if no gesture completed the scene first.
        if (!sceneCompleted)
        {
            sceneCompleted = true;
            tutorialManager.MovementCompleted(tutorialSceneType);
        }
    }

	// Visibility timer for tutorial scene that user needs to see for this duration before unlocking that step in tutorial
    private IEnumerator startVisibilityTimer()
    {
        yield return new WaitForSeconds(minimumTimeOfVisibility);
        visibilityTimeReached = true;
    }
}
