/*
 * Spins the player object about its y axis by one degree per frame while a rotate flag is set. UI
 * press and release handlers set and clear the flags, and with both held the two turns cancel out.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour {

    public GameObject player;

    public bool rotateRight;
    public bool RotateLeft;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (rotateRight)
        {
            player.transform.Rotate(new Vector3(0, -1, 0));
        }
        if (RotateLeft)
        {
            player.transform.Rotate(new Vector3(0, 1, 0));
        }
	}

    public void RotateRightPressed()
    {
        rotateRight = true;
    }

    public void RotateLeftPressed()
    {
        RotateLeft = true;
    }

    public void RotateRightReleased()
    {
        rotateRight = false;
    }

    public void RotateLeftReleased()
    {
        RotateLeft = false;
    }
}
