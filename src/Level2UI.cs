/*
 * Finds the dark fade sprite and the move and fire indicators by object name in Awake and sets
 * each one to alpha 0. GameObject.Find sees only active objects, so all three must be active when
 * the scene starts.
 */
using UnityEngine;

public class Level2UI : MonoBehaviour {

    private UISprite fadeInSprite;
    private UILabel informationLabel;
    private UISprite skipButton;
    private UISprite moveIndicator;
    private UISprite fireIndicator;

	void Awake()
    {
        UISetting();
	}

	void Update () 
    {
	
	}

    private void UISetting()
    {
        fadeInSprite = GameObject.Find("DarkSprite").GetComponent<UISprite>();
        fadeInSprite.alpha = 0;

        moveIndicator = GameObject.Find("MoveLocationIndicator").GetComponent<UISprite>();
        moveIndicator.alpha = 0;

        fireIndicator = GameObject.Find("FireLocationIndicator").GetComponent<UISprite>();
        fireIndicator.alpha = 0;
    }
}
