using UnityEngine;

public class VehicleBulletMove : MonoBehaviour
{


	public Vector3 PlayerPosition;
	int i;

	void Awake ()
	{
		i = Random.Range (1, 5);
		if (i == 3 || i == 2) {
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
