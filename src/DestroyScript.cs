using UnityEngine;

public class DestroyScript : MonoBehaviour
{
	public float time;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		Destroy (gameObject, time);
	}
}
