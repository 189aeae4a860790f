/*
 * Switches off this object's Animator once the end-of-match logic has finished, listening from
 * Awake until destruction.
 */
using UnityEngine;

public class EndGameAnimationDisabler : MonoBehaviour
{

    private void Awake()
    {
        EventManager.SubscribeToEventEndMatchLogicsFinished(disableAnimation);
    }

    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(disableAnimation);        
    }

    private void disableAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }
}
