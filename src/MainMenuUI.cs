using UnityEngine;

public class MainMenuUI : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void tempFunction()
	{
		Application.LoadLevel(1);
	}
}
