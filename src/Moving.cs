using UnityEngine;

public class Moving : MonoBehaviour
{

    public Transform MuzzlePoint;
    private RaycastHit hit;

	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    
    void Update()
    {
    }

    void OnGizmos()
    {
        
    }

}
