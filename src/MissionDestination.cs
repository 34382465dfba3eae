/*
 * Counts kills in the public enemyKilled field and ends the mission by sending "missionComplete"
 * to UICamera. It also raises DarkSprite's depth and hides the joystick. Scene 2 completes in
 * Update on a kill count. Scenes 0 and 1 complete when the "Player" enters this trigger with
 * enough kills. The saved "Levels" value is only ever raised.
 */
using UnityEngine;
using System.Collections;

public class MissionDestination : MonoBehaviour
{

	public GameObject[] mapSystem;
	public GameObject[] UIObjects;
	public int enemyKilled;
	public GameObject UICamera;
	public UILabel informationLabel;
    public GameObject Joystick;
	// Use this for initialization
	void Awake ()
	{
		enemyKilled = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Requires exactly 5 kills. Disabling the component stops Update, so completion fires
		// once.
		if (Application.loadedLevel==2&&enemyKilled == 5) {
			UICamera.SendMessage ("missionComplete");
			GameObject.Find ("DarkSprite").GetComponent<UISprite> ().depth = 9;
            Joystick.SetActive(false);
			// Raised only when lower, so replaying an earlier level never relocks later ones.
			if (PlayerPrefs.GetInt ("Levels") < 3) {
				PlayerPrefs.SetInt ("Levels", 3);
			}
			enabled = false;
		}
	}

	void OnTriggerEnter (Collider collide)
	{
		if (Application.loadedLevel == 0) {
			// Scene 0 needs 7 or more kills. With fewer, a hint shows for 10 seconds instead.
			if (collide.gameObject.tag == "Player"&&enemyKilled>=7) {
				audio.Play ();
                Joystick.SetActive(false);
                UICamera.SendMessage ("missionComplete");
				GameObject.Find ("DarkSprite").GetComponent<UISprite> ().depth = 9;
				for (int i = 0; i < mapSystem.Length; i++) {
					mapSystem [i].SetActive (false);
				}
				for (int i = 0; i < UIObjects.Length; i++) {
					UIObjects [i].GetComponent<UISprite> ().enabled = false;
					UIObjects [i].GetComponent<UISprite> ().alpha = 0.0f;
				}
			}
			if (collide.gameObject.tag == "Player"&&enemyKilled<7) {
				StartCoroutine (OnDestinationReachedWithoutKillingEnimes ());
			}
		}
		// Scene 1 uses a strict check: 7 kills do nothing and 8 complete it.
		if (Application.loadedLevel == 1 && collide.gameObject.tag == "Player" && enemyKilled > 7) {
			level2DestinationReached ();
			if (PlayerPrefs.GetInt ("Levels") < 2) {
				PlayerPrefs.SetInt ("Levels", 2);
			}
		}
	}

	IEnumerator OnDestinationReachedWithoutKillingEnimes ()
	{
		informationLabel.alpha = 1;
		informationLabel.enabled = true;
		informationLabel.text = "Kill Atleast 7 Enmies To Take Control of tank";
		yield return new WaitForSeconds (10.0f);
		informationLabel.alpha = 0;
	}

	void level2DestinationReached ()
	{
		GameObject.Find ("DarkSprite").GetComponent<UISprite> ().depth = 9;
		for (int i = 0; i < mapSystem.Length; i++) {
			mapSystem [i].SetActive (false);
		}
		UICamera.SendMessage ("missionComplete");
		Joystick.SetActive (false);
	} 

}
