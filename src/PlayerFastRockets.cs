using UnityEngine;

public class PlayerFastRockets : MonoBehaviour {

    private int arrived;

    private Vector3 Target;

    void Start()
    {
        arrived = 0;
        if (GameObject.FindGameObjectWithTag("PlayerTank"))
        {
            Target = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<TempScript>().FireHit.point;
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("PlayerTank"))
        {

            Target = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<TempScript>().FireHit.transform.gameObject.transform.position;    //here we get the target position, we could have just applied character controller's position.
            transform.position = Vector3.MoveTowards(transform.position, Target, 30);        //Players way of aiming is different from enemy's 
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
