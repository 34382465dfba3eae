/*
 * Cycles a legacy Animation through the clip array, moving on one index every five seconds and
 * wrapping from 24 back to 0, so the array needs at least 24 clips.
 */
using UnityEngine;

public class randomAnimationOfSoildierForMainMenu : MonoBehaviour {
  public AnimationClip[] clip;
  private float timer = 5;
  int clipIndex = 0;
	// Use this for initialization
	void Start () {
       timer = 5;
	}
	
	// Update is called once per frame
	void Update () {
        timer -= Time.deltaTime;
        if(timer < 0)
        {
            timer = 5;
            clipIndex++;
            if(clipIndex == 24)
            {
                clipIndex = 0;
            }
        }
        animation.clip = clip[clipIndex];
         animation.Play();
	}
}
