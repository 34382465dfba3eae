using UnityEngine;
using UnityEngine.UI;

public class MyRocketMove : MonoBehaviour {

    private Vector3 Target;
    private int arrived;

	
	void Start () {
        if (GameObject.FindGameObjectWithTag("PlayerTank"))
        {
            Target = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<TempScript>().TargetPoistion;
        }
    }
	
	
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("PlayerTank"))
		{
        transform.position = Vector3.MoveTowards(transform.position, Target, 20);
        if (Mathf.RoundToInt(transform.position.x) == Mathf.RoundToInt(Target.x))
        {
            if (Mathf.RoundToInt(transform.position.y) == Mathf.RoundToInt(Target.y))
            {
                if (Mathf.RoundToInt(transform.position.z) == Mathf.RoundToInt(Target.z) && arrived == 0)          //used Mathf.RoundToInt as the position would not be the same exactly and might have more values behind decimals so we round to whole no's
                {
                    arrived++;
                    GameObject TargetObject = GameObject.CreatePrimitive(PrimitiveType.Sphere);      //this object destruction is the final call and will be done when destination is reached, if you put it mid raycast, we get weird results not tested thoroughly
                    //we just create and destroy it, tried Destroy(GameObject) merthod on the current missile object, but it does not work, so too tired to find a better method
                    TargetObject.transform.position = this.gameObject.transform.position;
                    TargetObject.GetComponent<Renderer>().enabled = false;                 //the object is just for 2 seconds and its disbaled as a child, so no one would see it but its for safety purposes
                    TargetObject.tag = "Cube";
                    Destroy(TargetObject, 2);
                }
            }
        }
		}

    }
   
}
