using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Vector3 offset;
	public Vector3 offsetRotation;
	public Transform player;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = player.position + offset;
		transform.rotation = Quaternion.Euler (offsetRotation);
	}
}
