/*
 * Holds a scene in a loading state for a countdown that depends on the scene. Awake hides
 * allGameObjects, player health and the Fire sprite, makes the joystick invisible when idle and
 * makes the dark overlay opaque. Update counts the timer down. Once it passes zero, Update
 * reactivates allGameObjects each frame and, while this object's audio is silent, runs a one-time
 * reveal of the HUD.
 */
using UnityEngine;

public class BigWait : MonoBehaviour
{
	public GameObject[] allGameObjects;

	public float timer;

	int started;
    public VCAnalogJoystickNgui Joystick;
    public GameObject playerHealth;
	void Awake ()
	{
		started = 0;
		// Scene index 2 waits 10 seconds; every other scene waits 5.
		if (Application.loadedLevel == 2) {
			timer = 10.0f;
		} else if (Application.loadedLevel == 1) {
			timer = 5.0f;
		} else {
			timer = 5.0f;
		}
		for (int i = 0; i < allGameObjects.Length; i++) {
			allGameObjects [i].SetActive (false);
		}
        Joystick.visibleWhenNotActive = false;
        GameObject.Find("DarkSprite").GetComponent<UISprite>().alpha = 1;
        playerHealth.SetActive(false);
        if(GameObject.Find("Fire"))
        GameObject.Find("Fire").GetComponent<UISprite>().enabled = false;

	}

	void Update ()
	{
		// Decrementing stops once the timer is below -1, so it settles just under -1 instead of
		// falling forever.
		if (timer >= -1.0f) {
			timer-=Time.deltaTime;
		}
		if (timer < 0.0f) {
            
			
			// started makes the reveal run once. audio.Play below then keeps isPlaying true while
			// the clip lasts.
			if (!audio.isPlaying && started == 0) {
				started = 1;
                playerHealth.SetActive(true);
                if(GameObject.Find("SecurityLight").GetComponent<AudioSource>())
                GameObject.Find("SecurityLight").GetComponent<AudioSource>().Play();
                GameObject.Find("DarkSprite").GetComponent<TweenAlpha>().PlayReverse();
                GameObject.Find("LoadingLabel").GetComponent<TweenPosition>().delay = 0.0f;
                GameObject.Find("LoadingLabel").GetComponent<TweenPosition>().PlayReverse();
                GameObject.Find("LoadingLabel").GetComponent<UILabel>().enabled = false;
                GameObject.Find("Pause").GetComponent<UISprite>().enabled = true;
                if(GameObject.Find("Fire"))
                GameObject.Find("Fire").GetComponent<UISprite>().enabled = true;
				audio.Play ();
                Joystick.visibleWhenNotActive = true;
                
			}
			// This runs on every frame after the countdown, not only on the reveal frame.
			for (int i = 0; i < allGameObjects.Length; i++) {
				allGameObjects [i].SetActive (true);
			}
		}
	}
}
