/*
 * Runs three tutorial scenes in a fixed order after the match starts, unless the user already
 * passed the tutorial, in which case all three are hidden. Each scene reports back through
 * MovementCompleted, which hides it and schedules the next after a delay; the last can mark the
 * tutorial as passed. The Awake subscription is removed in OnDestroy.
 */
using System.Collections;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    // Tutorial references
    [SerializeField] TutorialScene swipeTutorial;
    [SerializeField] TutorialScene attackTutorial;
    [SerializeField] TutorialScene weaponChargingTutorial;
    [SerializeField] PeopleLineController peopleController;

    // Start delay
    [SerializeField] float startDelay;
    [SerializeField] float delayBetweenEachTutorial;

    // Toggle
    [SerializeField] bool uncheckTutorialToggleWhenCompleted;

    private void Awake()
    {
        EventManager.SubscribeToEventMatchStarted(startTutorial);
    }

    private void OnDestroy()
    {
        EventManager.UnsubscribeFromEventMatchStarted(startTutorial);
    }

    public void MovementCompleted(TutorialSceneType scene)
    {
        switch (scene)
        {
            case TutorialSceneType.SwipeTutorial:
                swipeTutorial.GetComponent<TutorialScene>().DisableScene();
                // The delay counts from the moment the scene reports completion and runs alongside
                // its fade-out.
                StartCoroutine(activateNextTutorialWithDelay(delayBetweenEachTutorial, attackTutorial));
                break;
            case TutorialSceneType.AttackTutorial:
                attackTutorial.GetComponent<TutorialScene>().DisableScene();
                StartCoroutine(activateNextTutorialWithDelay(delayBetweenEachTutorial, weaponChargingTutorial));
                break;
            case TutorialSceneType.WeaponChargingTutorial:
                weaponChargingTutorial.GetComponent<TutorialScene>().DisableScene();
                if (uncheckTutorialToggleWhenCompleted)
                {
                    // With the flag off, finishing the last scene leaves the passed state
                    // unchanged.
                    UserData.SetPassedTutorial(true);
                }
                break;
            default:
                break;
        }
    }

    private void startTutorial()
    {
        if (UserData.PassedTutorial)
        {
            swipeTutorial.gameObject.SetActive(false);
            attackTutorial.gameObject.SetActive(false);
            weaponChargingTutorial.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(startTutorialWithDelay(startDelay));
        }
    }

    private IEnumerator startTutorialWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Set parent transform for all tutorials - needed for 3D tutorial buttons
        GameObject parent = peopleController.GetMoreImportantObject();
        transform.SetParent(parent.transform);

        swipeTutorial.EnableScene();
    }

    private IEnumerator activateNextTutorialWithDelay(float delay, TutorialScene scene)
    {
        yield return new WaitForSeconds(delay);
        scene.EnableScene();
    }
}
