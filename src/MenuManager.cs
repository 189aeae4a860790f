/*
 * Drives the menu UI by sliding RectTransforms along their anchored Y with DOTween. Each screen
 * has a Show method that moves its widgets to moveToBottom, moveToMiddle, moveToTop or
 * moveToPopup, and a Hide method that pushes them off by moveBack. The public On…Clicked handlers
 * combine these with the dark overlays and screen borders. Pausing sets
 * GameController.Instance.IsPaused and Time.timeScale to 0, so every tween that must run while
 * paused uses SetUpdate(true). The end-of-match event hides the statistics panel.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;
using Cinemachine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour 
{
	private bool isPaused
	{
		get;
		set;
	}

	private bool isInMainMenu = true;

	[SerializeField]
	private RectTransform upperBorder;

	[SerializeField]
	private RectTransform lowerBorder;

	[SerializeField]
	private RectTransform ButtonPause;

	[SerializeField]
	private RectTransform ButtonContinue;

	[SerializeField]
	private RectTransform ButtonReload;

    [SerializeField]
    private RectTransform ButtonLeaderboard;

    [SerializeField]
    private RectTransform ButtonChooseRobot;

    [SerializeField]
    private GameObject ButtonChooseRobotVFX;

    [SerializeField]
    private RectTransform ButtonPlay;

	[SerializeField]
	private RectTransform ButtonSettings;

    [SerializeField]
    private RectTransform ButtonSettingsDuringGame;

    [SerializeField]
	private RectTransform ButtonBuy;

	[SerializeField]
	private RectTransform ButtonGoToShop;

	[SerializeField]
	private RectTransform ButtonUseThis;

	[SerializeField]
	private RectTransform ButtonBack;

	[SerializeField]
	private RectTransform ButtonLeft;

	[SerializeField]
	private RectTransform ButtonRight;

	[SerializeField]
	private RectTransform PopupSettings;

	[SerializeField]
	private RectTransform PopupIAP;

	[SerializeField]
	private RectTransform PopupLeaderboard;

	[SerializeField]
	private RectTransform PopupExit;

	[SerializeField]
	private RectTransform CurrencyField;

	[SerializeField]
	private Image darkBackground;

	[SerializeField]
	private Image darkBackgroundInGame;

	[SerializeField]
	private RectTransform GameStatistics;

	[SerializeField]
	private float moveToBottom;

	[SerializeField]
	private float moveToMiddle;

	[SerializeField]
	private float moveToTop;

	[SerializeField]
	private float moveToPopup;

	[SerializeField]
	private float tweenTimeShort;

	[SerializeField]
	private float tweenTimeMid;

	[SerializeField]
	private float tweenTimeLong;

	[SerializeField]
	private float delayShort;

	[SerializeField]
	private float delayLong;

	[SerializeField]
	private BorderTextTyper textTyper;

	[SerializeField]
	private CinemachineVirtualCamera mainMenuCamera;

	/// <summary>
	/// Off-screen offset, set in Start to twice the screen height (2160 for a screen 1080 pixels
	/// high). Hide methods subtract it, or add it for the top currency field.
	/// </summary>
	private float moveBack;

	private Tween tweenMaxKids;

	/// <summary>
	/// Holds the running statistic sequence so that a new update can kill it; it is set back to
	/// null when the sequence completes.
	/// </summary>
	private Sequence mySequence;


	// Use this for initialization

    void Awake()
    {
        // Paired with the unsubscribe in OnDestroy, so the handler added here is removed when this
        // object is destroyed.
        EventManager.SubscribeToEventEndMatchLogicsFinished(OnMatchEnd);
    }

    void OnDestroy()
    {
        EventManager.UnsubscribeFromEventEndMatchLogicsFinished(OnMatchEnd);
    }

    void OnMatchEnd()
    {
        HideGameStatistics(tweenTimeMid);
    }

	void Start () 
	{
		// This must come before HideExitPopup below, which moves the popup panel by moveBack.
		moveBack = Screen.height * 2;

		ShowMainMenu (tweenTimeLong, 0);

		isPaused = false;

		HideGameStatistics (tweenTimeShort);
		ShowBorders (tweenTimeLong);
		HideExitPopup (tweenTimeShort);
	}

	private void ShowFirstGameStatistics (float duration, float delay)
	{

		// Shown at half the panel's height, while HideGameStatistics uses the full height: 100
		// against 200 for a panel 200 units high.
		GameStatistics.DOAnchorPosY (GameStatistics.rect.height / 2, duration).SetDelay(delay);
	}

	public void ShowSecondGameStatistic(float duration)
	{
		// Moves only once a game has started; otherwise the call does nothing.
		if (GameController.Instance.IsGameStarted) {
			GameStatistics.DOAnchorPosY (moveToTop, duration);
		}
	}

	public void UpdateStatisticAndHide(int updateTo, TextMeshProUGUI updateTarget, float scaleTo = 0f, float scaleDuration = 0f)
	{
		// Killing a playing sequence stops its OnComplete from firing, so two sequences never
		// animate the same text or both slide the panel in.
		if (mySequence != null && mySequence.IsPlaying ()) {
			mySequence.Kill ();
		}

		updateTarget.text = updateTo.ToString ();

		mySequence = DOTween.Sequence ();

		// The timeline runs a 0.5 s wait, a scale to scaleTo, a scale back to 1, then a 2 s hold,
		// after which the first statistics panel slides in. With scaleDuration 0.2 it ends
		// 0.5+0.2+0.2+2 = 2.9 s after the call. With the default arguments both scale steps take
		// no time.
		mySequence.PrependInterval (0.5f);

		mySequence.Append (updateTarget.DOScale(scaleTo,scaleDuration));
		mySequence.Append (updateTarget.DOScale(1,scaleDuration));

		mySequence.AppendInterval (2);

		mySequence.OnComplete (() => 
		{
			ShowFirstGameStatistics (tweenTimeMid,0);
			mySequence = null;
		});

	}

	public void HideGameStatistics(float duration)
	{
		// The moveToTop terms cancel, so the target Y is the panel's own height.
		GameStatistics.DOAnchorPosY (moveToTop + GameStatistics.rect.height - moveToTop, duration);
	}

	private void ShowPauseMenu (float duration, float delay = 0, TweenCallback callback = null)
	{
        // SetUpdate(true) lets these tweens play while Time.timeScale is 0 after Pause. The
        // callback is attached only to the last tween.
        ButtonReload.DOAnchorPosY(moveToBottom, duration).SetDelay(delay).SetUpdate(true);
        ButtonContinue.DOAnchorPosY(moveToBottom, duration).SetDelay(delay).SetUpdate(true);
        ButtonSettingsDuringGame.DOAnchorPosY(moveToBottom, duration).SetDelay(delay).SetUpdate(true).OnComplete(callback);
	}

	private void HidePauseMenu (float duration, float delay = 0)
	{
        ButtonReload.DOAnchorPosY(moveToBottom - moveBack, duration).SetDelay(delay).SetUpdate(true);
        ButtonContinue.DOAnchorPosY(moveToBottom - moveBack, duration).SetDelay(delay).SetUpdate(true);
        ButtonSettingsDuringGame.DOAnchorPosY(moveToBottom - moveBack, duration).SetDelay(delay).SetUpdate(true);
	}

	private void ShowMainMenu (float duration, float delay = 0)
    {
        ButtonChooseRobotVFX.SetActive(true);
        ButtonPlay.DOAnchorPosY (moveToMiddle, duration).SetDelay(delay);
        ButtonLeaderboard.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
        ButtonChooseRobot.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
        ButtonSettings.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
        textTyper.SetInitText();

	}

	private void HideMainMenu (float duration)
    {
        ButtonChooseRobotVFX.SetActive(false);
        // Every main-menu button leaves to moveToMiddle − moveBack, whatever row it is shown in.
        ButtonPlay.DOAnchorPosY(moveToMiddle - moveBack, duration);
		ButtonLeaderboard.DOAnchorPosY (moveToMiddle - moveBack, duration);
        ButtonChooseRobot.DOAnchorPosY (moveToMiddle - moveBack, duration);
		ButtonSettings.DOAnchorPosY (moveToMiddle - moveBack, duration);
	}

	private void ShowRobotChoose (float duration, float delay = 0)
	{
		ButtonBack.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
		ButtonBuy.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
		ButtonGoToShop.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
		ButtonUseThis.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
		ButtonSettings.DOAnchorPosY (moveToBottom, duration).SetDelay(delay);
		ButtonLeft.DOAnchorPosY (moveToMiddle, duration).SetDelay(delay);
		ButtonRight.DOAnchorPosY (moveToMiddle, duration).SetDelay(delay);
		CurrencyField.DOAnchorPosY (moveToTop, duration).SetDelay(delay);
	}

	private void HideRobotChoose (float duration)
	{
		ButtonBack.DOAnchorPosY (moveToBottom - moveBack, duration);
		ButtonBuy.DOAnchorPosY (moveToBottom - moveBack, duration);
		ButtonGoToShop.DOAnchorPosY (moveToBottom - moveBack, duration);
		ButtonUseThis.DOAnchorPosY (moveToBottom - moveBack, duration);
		ButtonSettings.DOAnchorPosY (moveToBottom - moveBack, duration);
		ButtonLeft.DOAnchorPosY (moveToBottom - moveBack, duration);
		ButtonRight.DOAnchorPosY (moveToBottom - moveBack, duration);
		// CurrencyField is shown at the top, so it leaves upward with +moveBack while the others
		// go down.
		CurrencyField.DOAnchorPosY (moveToTop + moveBack, duration);
	}

	private void ShowLeaderboardPopup (float duration)
	{
		PopupLeaderboard.DOAnchorPosY (moveToMiddle, duration);
	}

	private void HideLeaderboardPopup (float duration) 
	{
		PopupLeaderboard.DOAnchorPosY (moveToMiddle - moveBack, duration);
	}
		

	private void ShowExitPopup (float duration)
	{
		// The popup is activated before its image fades to half alpha so the fade can be seen;
		// child 0 is the panel that slides to the middle.
		PopupExit.gameObject.SetActive (true);
		PopupExit.GetComponent<Image>().DOFade (0.5f, duration);
		PopupExit.transform.GetChild (0).GetComponent<RectTransform> ().DOAnchorPosY (moveToMiddle, duration);
	}

	private void HideExitPopup (float duration)
	{
		// The popup is deactivated only once the fade reaches 0. Start calls this so the popup
		// begins hidden.
		PopupExit.GetComponent<Image>().DOFade (0, duration).OnComplete(() => 
		{
			PopupExit.gameObject.SetActive (false);
		});

		PopupExit.transform.GetChild (0).GetComponent<RectTransform> ().DOAnchorPosY (moveToMiddle - moveBack, duration);
	}

	public void OnExitClicked ()
	{
		ShowExitPopup (tweenTimeMid);
	}

	public void OnExitClose ()
	{
		HideExitPopup (tweenTimeMid);
	}

	public void ExitGame ()
	{
		Application.Quit ();
	}

	public void OnLeaderboardClicked ()
	{
		ShowLeaderboardPopup (tweenTimeMid);
		EnableDarkBackground (tweenTimeMid);
        HideMainMenu(tweenTimeMid);
    }

	public void OnLeaderboardClose ()
	{
		HideLeaderboardPopup (tweenTimeMid);
		ShowMainMenu (tweenTimeMid, 0);
		DisableDarkBackground (tweenTimeMid);
	}

	public void OnPlayClicked ()
	{
		HideMainMenu (tweenTimeShort);
		// The Pause button slides into the top row. ShowSecondGameStatistic acts only if
		// IsGameStarted is already true at this point, and the first statistics panel follows
		// after a 2 s delay.
		ButtonPause.DOAnchorPosY (moveToTop, tweenTimeMid);
		HideBorders (tweenTimeLong);
		HideLeaderboardPopup (tweenTimeMid);
		ShowSecondGameStatistic (tweenTimeMid);
		ShowFirstGameStatistics (tweenTimeMid, 2f);

		DisableDarkBackground (tweenTimeMid);
	}

	public void OnPauseClicked ()
	{
		// One button toggles both ways: pause and show the pause menu, or unpause and hide it.
		if (!GameController.Instance.IsPaused) 
		{
			Pause ();
			ShowPauseMenu (tweenTimeShort);
		}
		else
		{
			Unpause ();
			HidePauseMenu (tweenTimeShort);
		}
	}

	public void OnContinueClicked ()
	{
		Unpause ();
		HidePauseMenu (tweenTimeShort);
	}

	public void OnReloadClicked ()
	{
		Unpause ();
		HidePauseMenu (tweenTimeShort);
		// Unpause runs first to restore timeScale 1 and unmute audio, because both are global
		// settings that would otherwise stay in effect after the reload.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void OnChooseRobotClicked ()
	{
		HideMainMenu (tweenTimeShort);
		ShowRobotChoose (tweenTimeMid, delayShort);
	}

	public void OnSettingsClicked ()
	{
		if (!GameController.Instance.IsPaused) 
		{
			PopupSettings.DOAnchorPosY (moveToPopup, tweenTimeShort);

			EnableDarkBackground (tweenTimeMid);

			HideBorders (tweenTimeLong);

			// The camera's enabled state tells which screen lies behind the popup: the main menu
			// when enabled, and robot selection otherwise.
			if (mainMenuCamera.enabled) 
			{
				HideMainMenu (tweenTimeLong);
			}
			else 
			{
				HideRobotChoose (tweenTimeLong);
			}
		}
		else
		{
			// While paused, only the popup moves, independent of time scale; the pause menu and
			// overlay stay as they are.
			PopupSettings.DOAnchorPosY (moveToPopup, tweenTimeShort).SetUpdate(true);
		}
	}

	public void OnSettingsClosed ()
	{
		if (!GameController.Instance.IsPaused) 
		{
			PopupSettings.DOAnchorPosY (moveToPopup - moveBack, tweenTimeShort);

			DisableDarkBackground (tweenTimeMid);

			ShowBorders (tweenTimeLong);

			if (mainMenuCamera.enabled) 
			{
				ShowMainMenu (tweenTimeLong);
			} 
			else 
			{
				ShowRobotChoose (tweenTimeLong);
			}
		}
		else
		{
			PopupSettings.DOAnchorPosY (moveToPopup - moveBack, tweenTimeShort).SetUpdate(true);
		}
	}

	public void OnIAPClicked ()
	{
		EnableDarkBackground (tweenTimeMid);
		HideBorders (tweenTimeLong);
		PopupIAP.DOAnchorPosY (moveToPopup, tweenTimeMid);
		HideRobotChoose (tweenTimeMid);
	}

	public void OnIAPClosed ()
	{
		DisableDarkBackground (tweenTimeMid);
		ShowBorders (tweenTimeLong);
		PopupIAP.DOAnchorPosY (moveToPopup - moveBack, tweenTimeMid);
		ShowRobotChoose (tweenTimeMid);
	}

	public void OnBackClicked ()
	{
		HideRobotChoose (tweenTimeMid);
		ShowMainMenu (tweenTimeMid, delayShort);
	}

	private void Pause ()
	{
		Debug.Log ("Paused");
		GameController.Instance.IsPaused = true;

		EnableDarkBackgroundAndPauseTime (tweenTimeMid);
	}

	private void Unpause ()
	{
		Debug.Log ("Unpaused");

		GameController.Instance.IsPaused = false;

		DisableDarkBackgroundAndUnpauseTime (tweenTimeMid);
	}

	private void ShowBorders (float duration)
	{
		lowerBorder.DOAnchorPosY (0, duration);
		upperBorder.DOAnchorPosY (0, duration);
	}

	private void HideBorders (float duration)
	{
		// Each border slides out by its own height, the lower one down and the upper one up;
		// ShowBorders returns both to 0.
		lowerBorder.DOAnchorPosY (- lowerBorder.rect.height, duration);
		upperBorder.DOAnchorPosY (upperBorder.rect.height, duration);
	}

	private void EnableDarkBackground (float duration)
    {
        darkBackground.gameObject.SetActive(true);
		// 150/255 is about 0.59 alpha. The image is activated before fading in, and
		// DisableDarkBackground deactivates it only in the fade's OnComplete.
		darkBackground.DOFade (150f / 255f, duration);
	}

	private void DisableDarkBackground (float duration)
	{
		darkBackground.DOFade (0, duration).OnComplete(() =>
		{
			darkBackground.gameObject.SetActive(false);
		});
	}

	private void EnableDarkBackgroundAndPauseTime (float duration)
    {
		// Stops scaled time and pauses audio, so the overlay fade below needs SetUpdate(true) or
		// it would stall.
		Time.timeScale = 0;
		AudioListener.pause = true;

        darkBackgroundInGame.gameObject.SetActive(true);
		darkBackgroundInGame.DOFade (150f / 255f, duration).SetUpdate(true);
	}

	private void DisableDarkBackgroundAndUnpauseTime (float duration)
	{
		// Time scale is restored before the fade starts, so this fade runs on normal scaled time
		// and reaches its OnComplete.
		Time.timeScale = 1;
        AudioListener.pause = false;

        darkBackgroundInGame.DOFade (0, duration).OnComplete(() =>
		{
			darkBackgroundInGame.gameObject.SetActive(false);
		});
	}
}
