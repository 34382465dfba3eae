/*
 * A bullet that destroys itself in Awake on a roll of 2 or 3 from 1–4, half the time. Otherwise it
 * moves toward PlayerPosition up to 100 units per frame and is destroyed after about a second.
 */
using UnityEngine;

public class VehicleBulletMove : MonoBehaviour
{


	public Vector3 PlayerPosition;
	int roll;

	void Awake ()
	{
		roll = Random.Range (1, 5);
		if (roll == 3 || roll == 2) {
			Destroy (gameObject);
				
		}
	}

	void Update ()
	{
		
		Destroy (gameObject, 1.0f);
		if (gameObject) {
			transform.position = Vector3.MoveTowards (transform.position, PlayerPosition, 100);
		}
	}
}
