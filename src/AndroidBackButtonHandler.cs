/*
 * Turns the Escape key, which Unity reports for the Android back button, into a button click:
 * Continue while paused, Pause during play, and Exit before a game starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AndroidBackButtonHandler : MonoBehaviour 
{
	[SerializeField]
	private Button pauseButton;

	[SerializeField]
	private Button exitButton;

	[SerializeField]
	private Button continueButton;

	private bool buttonActive = true;


	void Update () 
	{

		if (buttonActive) {
			if (Input.GetKey (KeyCode.Escape)) {
				// GetKey stays true while the key is held, so this flag blocks repeats until
				// buttonActivate sets it back after 0.5 s of real time, which still passes while
				// Time.timeScale is 0.
				buttonActive = false;

				StartCoroutine (buttonActivate ());

				if (GameController.Instance.IsGameStarted) {

					if (GameController.Instance.IsPaused) {
						continueButton.onClick.Invoke ();
					} else {
						pauseButton.onClick.Invoke ();
					}
				} else {
					exitButton.onClick.Invoke ();
				}
			}
		}
		
	}

	private IEnumerator buttonActivate ()
	{
		yield return new WaitForSecondsRealtime (0.5f);

		buttonActive = true;
	}
}
