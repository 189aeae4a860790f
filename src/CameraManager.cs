/*
 * Switches between Cinemachine virtual cameras for the main menu, the robot chooser and the
 * behind-robot views by toggling their enabled flags. The menu camera is active from Start. When a
 * match starts, the brain is enabled, the behind-robot camera that fits the screen orientation is
 * chosen, and a coroutine re-checks the orientation every two seconds. Each check also points the
 * chosen camera at the head-tagged object after a short delay.
 */
using System.Collections;
using UnityEngine;
using Cinemachine;

public class CameraManager : MonoBehaviour
{
    public PeopleLineController peopleLineController;
    // cameras behind player
    public CinemachineVirtualCamera VCamBehindRobotLandscape;
    public CinemachineVirtualCamera VCamBehindRobotPortrait;

    // cameras robot chooser
    public CinemachineVirtualCamera VCamRobotChooser;
    public CinemachineVirtualCamera VCamMainMenu;

    CinemachineBasicMultiChannelPerlin noise;
    CinemachineTrackedDolly dolly;

    Coroutine tempCoroutine;   

    float backToNormalPositionInterval = 0.05f;
    float moveToPositionDollyInterval = 0.05f;

    private CinemachineVirtualCamera currentCameraBehindPlayer;

    private void OnEnable()
    {
        EventManager.SubscribeToEventMatchStarted(Initialize);
        EventManager.SubscribeToEventMatchStarted(OrientationChecker);
    }
    private void OnDisable()
    {
        EventManager.UnsubscribeFromEventMatchStarted(Initialize);
        EventManager.UnsubscribeFromEventMatchStarted(OrientationChecker);
        // Ends the orientation poll and any pending head lookups.
        StopAllCoroutines();
    }
    private void Start()
    {
        ActivateMainMenuCamera();
    }
    private void Initialize()
    {
        GetComponent<CinemachineBrain>().enabled = true;
        

        ActivateBehindRobotCamera();
    }

    public void ActivateRobotChooserCamera()
    {
        VCamBehindRobotPortrait.enabled = false;
        VCamBehindRobotLandscape.enabled = false;
        VCamMainMenu.enabled = false;
        VCamRobotChooser.enabled = true;
    }

    public void ActivateMainMenuCamera()
    {
        VCamBehindRobotPortrait.enabled = false;
        VCamBehindRobotLandscape.enabled = false;
        VCamMainMenu.enabled = true;
        VCamRobotChooser.enabled = false;
    }

    public void ActivateBehindRobotCamera()
    {
        // Picks portrait or landscape before the other views are switched off, so one behind-robot
        // camera stays enabled.
        LandscapeOrPortrait();
        VCamMainMenu.enabled = false;
        VCamRobotChooser.enabled = false;
    }

    void OrientationChecker()
    {
        StartCoroutine(OrientationCheckerCoroutine());
    }
    IEnumerator OrientationCheckerCoroutine()
    {
        // This wait comes before the loop test, so the camera that Initialize picks on the same
        // event can be set by then. The loop ends once the match is no longer started or no camera
        // is chosen, and only the next match-start event restarts it.
        yield return new WaitForSeconds(1f);
        while (GameController.Instance.IsGameStarted && currentCameraBehindPlayer != null)
        {
            yield return new WaitForSeconds(2f);
            if (!GameController.Instance.IsPaused)
            {
                LandscapeOrPortrait();
            }
        }
    }

    void LandscapeOrPortrait()
    {
        var orientation = Screen.orientation;
        if (orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown)
        {           
            // Example: going from landscape to portrait, current is the landscape camera, so
            // portrait is enabled and landscape disabled. If portrait was already current, its
            // flag is left as it is.
            if(currentCameraBehindPlayer != VCamBehindRobotPortrait)
            {VCamBehindRobotPortrait.enabled = true;}
            VCamBehindRobotLandscape.enabled = false;
            currentCameraBehindPlayer = VCamBehindRobotPortrait;
            // Every check starts a new lookup, so the head is searched for again every two seconds
            // while polling runs.
            StartCoroutine(FindLookAtTargetWithDelay(0.2f));
        }
        else
        {          
            if(currentCameraBehindPlayer != VCamBehindRobotLandscape)
            {VCamBehindRobotPortrait.enabled = false;}
            VCamBehindRobotLandscape.enabled = true;
            currentCameraBehindPlayer = VCamBehindRobotLandscape;
            StartCoroutine(FindLookAtTargetWithDelay(0.2f));
        }
    }
    IEnumerator FindLookAtTargetWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject target = GameObject.FindGameObjectWithTag(TagsAndNamesHolder.HEAD);
        if(target != null)
        {
            currentCameraBehindPlayer.Follow = target.transform;
            currentCameraBehindPlayer.LookAt = target.transform;
        }       
    }
}
