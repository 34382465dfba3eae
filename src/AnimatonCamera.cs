/*
 * Runs the intro camera and the main-menu flow. Awake enables level buttons from the saved
 * "Levels" value, then uses the two static flags to choose a path: SkipButton goes straight to the
 * menu, and PlayButton restarts play. Menu panels appear and disappear by NGUI tweens played
 * forward or in reverse. PlayButton hands rendering to the object named "MainCamera" and uses the
 * PlayWait coroutine to activate mapSystem, show UIObjects and enable the player scripts over
 * several seconds. Static fields keep their value across scene loads, so whatever sets them before
 * a reload decides the path. buttonPressed cancels the delayed intro actions once the player
 * skips.
 */
using UnityEngine;
using System.Collections;

public class AnimatonCamera : MonoBehaviour
{
	/// <summary>
	/// Set by SkipButton. Once true, Update mutes this AudioSource every frame, and wait and
	/// waitFirst skip their delayed actions.
	/// </summary>
	private bool buttonPressed;
	public static bool restartButtonIsPressed;
	/// <summary>
	/// Starts true, so the first load of this scene takes the skip-to-menu branch in Awake, which
	/// then clears it.
	/// </summary>
	public static bool mainMenuButtonIsPressed = true;
	public AudioClip[] audios;
	public GameObject[] mapSystem;
	public GameObject[] UIObjects;
	public GameObject Joystick;
	public UILabel informationLabel;
	public GameObject mainMenuPanel;
	public GameObject submainMenupanel;
	public GameObject levelPanel;
	public GameObject levelSubPanel;
	public UIButton level1;
	private void Awake ()
	{
		// A first run stores 1, so the reads below always find a value and only Level1 is open.
		if (!PlayerPrefs.HasKey ("Levels")) {
			PlayerPrefs.SetInt ("Levels", 1);
		}
		// The saved value is how many level buttons are enabled. For example, 2 enables level1 and
		// Level2 and disables Level3. Any value other than 1–3 leaves the buttons as the scene set
		// them.
		if (PlayerPrefs.GetInt ("Levels") == 1) {
			level1.isEnabled = true;
			GameObject.Find ("Level2").GetComponent<UIButton> ().isEnabled = false;
			GameObject.Find ("Level3").GetComponent<UIButton> ().isEnabled = false;
		}
		if (PlayerPrefs.GetInt ("Levels") == 2) {
			level1.isEnabled = true;
			GameObject.Find ("Level2").GetComponent<UIButton> ().isEnabled = true;
			GameObject.Find ("Level3").GetComponent<UIButton> ().isEnabled = false;
		}
		if (PlayerPrefs.GetInt ("Levels") == 3) {
			level1.isEnabled = true;
			GameObject.Find ("Level2").GetComponent<UIButton> ().isEnabled = true;
			GameObject.Find ("Level3").GetComponent<UIButton> ().isEnabled = true;
		}
		// The main-menu flag is checked first. If both flags are true, only this branch runs and
		// restartButtonIsPressed stays set for the next load.
		if (mainMenuButtonIsPressed) {
			SkipButton ();
			informationLabel.alpha = 0;
			Joystick.SetActive (false);
			GetComponent<AudioSource>().mute = true;
			mainMenuButtonIsPressed = false;
			for (int i = 0; i < UIObjects.Length; i++) {
				UIObjects [i].GetComponent<UISprite> ().enabled = false;
				UIObjects [i].GetComponent<UISprite> ().alpha = 0.0f;
			}
		} else if (restartButtonIsPressed) {
			// The restart path hides the skip button and goes directly into play without showing
			// the menu.
			GameObject.Find ("SkipButton").GetComponent<UISprite> ().enabled = false;
			PlayButton ();
			informationLabel.alpha = 0;
			Joystick.SetActive (false);
			informationLabel.alpha = 0;
			restartButtonIsPressed = false;
			GetComponent<AudioSource>().mute = true;
			mainMenuButtonIsPressed = false;
			for (int i = 0; i < UIObjects.Length; i++) {
				UIObjects [i].GetComponent<UISprite> ().enabled = false;
				UIObjects [i].GetComponent<UISprite> ().alpha = 0.0f;
			}

		}
	}

	private void Update ()
	{
		if (buttonPressed) {
			GetComponent<AudioSource>().mute = true;

		}



	}

	IEnumerator wait ()
	{
		// Waits for the full length of this object's Animation clip, then brings in the menu
		// unless the player already skipped.
		yield return new WaitForSeconds (GetComponent<Animation>().clip.length);
		if (!buttonPressed) {
			

			GameObject.Find ("SkipButton").GetComponent<UISprite> ().enabled = false;
			MainMenuTweensPlayForword ();
			GameObject.Find ("DarkSprite").GetComponent<TweenAlpha> ().PlayForward ();
			informationLabel.GetComponent<TweenPosition> ().PlayForward ();
		}
	}



	IEnumerator waitFirst ()
	{
		// Resumes 2 seconds before the intro clip ends, so the joystick and overlay change just
		// ahead of the clip's end.
		yield return new WaitForSeconds (GetComponent<Animation>().clip.length - 2);
		if (!buttonPressed) {
			informationLabel.alpha = 0;
			GameObject.Find ("SkipButton").GetComponent<UISprite> ().alpha = 0;
			GameObject.Find ("SkipButton").GetComponent<UISprite> ().enabled = false;
			GameObject.Find ("DarkSprite").GetComponent<TweenAlpha> ().PlayForward ();
			// A lower NGUI depth draws the dark overlay beneath widgets with higher depth.
			GameObject.Find ("DarkSprite").GetComponent<UISprite> ().depth = -5;
			Joystick.SetActive (true);
		}
	}

	/// <summary>
	/// Sets buttonPressed, so any pending wait or waitFirst coroutine finds it true and does
	/// nothing.
	/// </summary>
	public void SkipButton ()
	{

		MainMenuTweensPlayForword ();
		GameObject.Find ("SkipButton").GetComponent<TweenScale> ().PlayReverse ();
		buttonPressed = true;
		informationLabel.GetComponent<TweenPosition> ().PlayForward ();
		GameObject.Find ("DarkSprite").GetComponent<TweenAlpha> ().PlayForward ();

	}

	/// <summary>
	/// Waits 1 s, activates the map, waits 1 s more, shows the UI, then switches from this camera
	/// to MainCamera and enables the player scripts.
	/// </summary>
	IEnumerator SkipWait ()
	{
		yield return new WaitForSeconds (1.0f);
		for (int i = 0; i < mapSystem.Length; i++) {
			mapSystem [i].SetActive (true);
	
		}
				
		yield return new WaitForSeconds (1.0f);
		for (int i = 0; i < UIObjects.Length; i++) {
			UIObjects [i].GetComponent<UISprite> ().enabled = true;
			UIObjects [i].GetComponent<UISprite> ().alpha = 1.0f;
		}
		GetComponent<Camera>().enabled = false;
		GameObject.Find ("DarkSprite").GetComponent<TweenAlpha> ().PlayReverse ();
		GameObject.Find ("MainCamera").GetComponent<Camera>().enabled = true;
		GameObject.Find ("MainCamera").GetComponent<CameraRaycastingForObjectChecking>().enabled = true;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<SoldierSystem>().enabled = true;
		Joystick.SetActive (true);
	}

	/// <summary>
	/// Needs at least three clips in audios. Each later clip starts 2 seconds after the previous
	/// one ends, and the label text changes with it.
	/// </summary>
	IEnumerator playSound ()
	{
		yield return new WaitForSeconds (2.0f);
		informationLabel.alpha = 1;
		
		GetComponent<AudioSource>().clip = audios [0];
		GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds (GetComponent<AudioSource>().clip.length + 2.0f);
		informationLabel.text = "Kill all the Eneimes in Between";
		GetComponent<AudioSource>().clip = audios [1];
		GetComponent<AudioSource>().Play ();
		
		yield return new WaitForSeconds (GetComponent<AudioSource>().clip.length + 2.0f);
		informationLabel.text = "Be Aware of Search Light";
		GetComponent<AudioSource>().clip = audios [2];
		GetComponent<AudioSource>().Play ();
	}


	/// <summary>
	/// Destroys the object named "Sound" to stop its audio. It then plays audios[0] and, when that
	/// clip ends, audios[1] on MainCamera's AudioSource.
	/// </summary>
	IEnumerator sounds ()
	{
	
		Destroy (GameObject.Find ("Sound"));
		GameObject.Find ("MainCamera").GetComponent<AudioSource>().clip = audios [0];
		GameObject.Find ("MainCamera").GetComponent<AudioSource>().Play ();
		yield return new WaitForSeconds (GameObject.Find ("MainCamera").GetComponent<AudioSource>().clip.length);
		GameObject.Find ("MainCamera").GetComponent<AudioSource>().clip = audios [1];
		GameObject.Find ("MainCamera").GetComponent<AudioSource>().Play ();
	}

	void MainMenuTweensPlayForword ()
	{
		mainMenuPanel.GetComponent<TweenScale> ().PlayForward ();
		mainMenuPanel.GetComponent<TweenPosition> ().PlayForward ();
		submainMenupanel.GetComponent<TweenScale> ().PlayForward ();
	}

	/// <summary>
	/// The 0.5 s delay lets the dark overlay begin fading in before the level panel tweens back
	/// out.
	/// </summary>
	IEnumerator MainMenuTweensPlayReverse ()
	{
		yield return new WaitForSeconds(0.5f);
		levelPanel.GetComponent<TweenScale> ().PlayReverse ();
		levelPanel.GetComponent<TweenPosition> ().PlayReverse ();
		levelPanel.GetComponent<TweenRotation> ().PlayReverse ();
		levelSubPanel.GetComponent<TweenScale> ().PlayReverse ();
		
	}

	/// <summary>
	/// Reverses the main-menu tweens and plays the level panel tweens forward, swapping one panel
	/// for the other.
	/// </summary>
	public void LevelsPanel ()
	{
		mainMenuPanel.GetComponent<TweenScale> ().PlayReverse ();
		mainMenuPanel.GetComponent<TweenPosition> ().PlayReverse ();
		mainMenuPanel.GetComponent<TweenRotation> ().PlayReverse ();
		submainMenupanel.GetComponent<TweenScale> ().PlayReverse ();
		levelPanel.GetComponent<TweenScale> ().PlayForward ();
		levelPanel.GetComponent<TweenPosition> ().PlayForward ();
		levelSubPanel.GetComponent<TweenScale> ().PlayForward ();
		
	}

	public void level2 ()
	{
		// Method names run one ahead of scene build indexes: level2 loads index 1 and level3 loads
		// index 2.
		Application.LoadLevel (1);
	}

	public void level3 ()
	{
		Application.LoadLevel (2);
	}

	/// <summary>
	/// Darkens the screen, hides the level panel, swaps cameras and shows the loading label;
	/// PlayWait finishes the rest on a timer.
	/// </summary>
	public void PlayButton ()
	{
		GameObject.Find ("DarkSprite").GetComponent<TweenAlpha> ().PlayForward ();
		StartCoroutine (MainMenuTweensPlayReverse ());
		GetComponent<Camera>().enabled = false;
		GameObject.Find ("MainCamera").GetComponent<Camera>().enabled = true;
		GameObject.Find ("LoadingLabel").GetComponent<TweenPosition> ().PlayForward ();
		StartCoroutine (PlayWait ());
		
	}

	/// <summary>
	/// Timeline: the map activates at 1 s, the loading label leaves at 3 s, and the UI, controls
	/// and player script turn on at 4 s before the music starts.
	/// </summary>
	IEnumerator PlayWait ()
	{
		yield return new WaitForSeconds (1);
		for (int i = 0; i < mapSystem.Length; i++) {
			mapSystem [i].SetActive (true);
			
		}
		yield return new WaitForSeconds (2.0f);
		GameObject.Find ("LoadingLabel").GetComponent<TweenPosition> ().PlayReverse ();
		yield return new WaitForSeconds (1);
		GameObject.Find ("Pause").GetComponent<UISprite> ().enabled = true;
		GameObject.Find ("DarkSprite").GetComponent<TweenAlpha> ().PlayReverse ();
		Joystick.SetActive (true);
		GameObject.Find ("MainCamera").GetComponent<CameraRaycastingForObjectChecking>().enabled = true;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<SoldierSystem>().enabled = true;
		for (int i = 0; i < UIObjects.Length; i++) {
			UIObjects [i].GetComponent<UISprite> ().enabled = true;
			UIObjects [i].GetComponent<UISprite> ().alpha = 1.0f;
		}
		StartCoroutine (sounds ());
	}
}
