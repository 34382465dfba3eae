using UnityEngine;

public class Spash : MonoBehaviour {

    public UISprite blackTexture;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
        blackTexture.GetComponent<TweenAlpha>().PlayReverse();

	}
}
