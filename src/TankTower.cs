/*
 * Turns this object about its y axis by one degree per frame while a left or right flag is set.
 * While it turns, it plays the AudioSource on the object named CannonTower, starting it only when
 * it is not already playing. Press handlers set the flags, and release handlers clear them and
 * stop the sound.
 */
using UnityEngine;

public class TankTower : MonoBehaviour {

    private bool towerMovesLeft;
    private bool towerMovesRight;

	// Use this for initialization
	void Awake () {
        towerMovesLeft = false;
        towerMovesRight = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (towerMovesLeft)
        {
            this.transform.Rotate(new Vector3(0, -1, 0));

            if (!GameObject.Find("CannonTower").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("CannonTower").GetComponent<AudioSource>().Play();
            }
        }

        if(towerMovesRight)
        {
            this.transform.Rotate(new Vector3(0, 1, 0));

            if (!GameObject.Find("CannonTower").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("CannonTower").GetComponent<AudioSource>().Play();
            }
        }
	}

    public void TowerMoveLeftPress()
    {
        towerMovesLeft = true;
    }

    public void TowerMoveLeftRelease()
    {
        towerMovesLeft = false;
        // Releasing one direction also silences the sound while the other is still held, until the
        // next Update restarts it.
        GameObject.Find("CannonTower").GetComponent<AudioSource>().Stop();
    }

    public void TowerMoveRightPress()
    {
        towerMovesRight = true;
    }

    public void TowerMovesRightRelease()
    {
        towerMovesRight = false;
        GameObject.Find("CannonTower").GetComponent<AudioSource>().Stop();
    }



}
