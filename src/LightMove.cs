using UnityEngine;

public class LightMove : MonoBehaviour
{



	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (!GameObject.Find("SecurityLight").GetComponent<SecurityLight>().playerinSight)
        transform.Rotate(0, 0, 1);
	}
}
