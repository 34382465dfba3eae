using UnityEngine;
using RAIN.Core;
using UnityEngine.UI;

public class TempScript : MonoBehaviour {

    private float mouseTimerLimit = 0.25f;

    private RaycastHit PositionHit;
    [HideInInspector]
    public RaycastHit FireHit;
    public RaycastHit TargetCheckRaycastHit;

    private Ray rayFire;
    private Ray rayPosition;
    private Ray ray;

    private NavMeshAgent agent;

    private AIRig ai;
    private int mouseClicks;        //method for mouse click with time limit
    private float mouseTimer;

    public GameObject TowerAndCannon;
    public GameObject OnlyCannon;

    private Vector3 direction;
    private Quaternion lookAt;

    public GameObject FastRocket;

    private Transform MuzzlePoint;
    public Transform[] LaunchingPoint;

    private float fastRocketTimer;
    private bool fastRocketsFire;
    private int fastRocketCount;

    /*
     * keeping some of the methods common between this script and Soldier script
     * this script keeps track of the player tank and if the tank is controlled via editor
     * or from the Rain engine 
     */

    public Vector3 TargetPoistion;      //used to make the players bullet move towards a target point

    private bool isFireHitClicked;

    public float distanceCheck;

    void Awake()
    {
        fastRocketCount = 0;
        fastRocketTimer = 0.2f;
        fastRocketsFire = false;
        ai = GetComponentInChildren<AIRig>();
        MuzzlePoint = GameObject.Find("MuzzleFlashPointCannon").GetComponent<Transform>();
    }

    void Update()
    {
        if (fastRocketsFire)
        {
            firingRockets();
        }

        if (isFireHitClicked && !FireHit.transform)     //the target is destroyed
        {
            isFireHitClicked = false;
        }

        if(isFireHitClicked)
        {
            if (FireHit.transform.tag != "Scene")          //seems when you click on player and move the tank, the turret by default fires at the player so this boolean is to be kept false if player is clicked on
            {                                              //in order to aim at the player and destroy it, you need to click on it firstly

                direction = FireHit.transform.gameObject.transform.position - TowerAndCannon.transform.position;
            }
            else
            {
                direction = FireHit.point - TowerAndCannon.transform.position;
            }
            
            lookAt = Quaternion.LookRotation(direction);
            lookAt.x = 0;
            lookAt.z = 0;
            TowerAndCannon.transform.rotation = Quaternion.Slerp(TowerAndCannon.transform.rotation, lookAt, Time.deltaTime * 5);
            GameObject.Find("TapLocationForFire").transform.position = TowerAndCannon.transform.position + direction;
        }

        CheckingRighttargetAndFiring();

        if (!GameObject.Find("UICamera").GetComponent<ButtonPress>().IsButtonPressed)       //so that the two cameras do not work, if the part of the design is under touch
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseClicks++;
            }
        }

        if (mouseClicks >= 1 && mouseClicks < 3)
        {
            mouseTimer += Time.unscaledDeltaTime;

            if (mouseClicks == 2)
            {
                if (mouseTimer - mouseTimerLimit < 0)
                {
                    mouseTimer = 0;
                    mouseClicks = 0;

                    rayFire = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(rayFire.origin, rayFire.direction, out FireHit))
                    {
                        isFireHitClicked = true;
                        GameObject.Find("TapLocationForFire").transform.position = FireHit.point;
                        GameObject.Find("FireLocationIndicator").GetComponent<UISprite>().alpha = 1;
                    }
                }
                else
                {
                    mouseClicks = 0;
                    mouseTimer = 0;
                }
            }

            if (mouseTimer > mouseTimerLimit)
            {
                mouseClicks = 0;
                mouseTimer = 0;
                rayPosition = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(rayPosition.origin, rayPosition.direction, out PositionHit) && (PositionHit.transform.gameObject.tag == "Scene"))
                {
                    GameObject.Find("TapLocationForMove").transform.position = PositionHit.point;           //temp gameobject to see where the point is clicked
                    ai.AI.WorkingMemory.SetItem("Position", PositionHit.point);       //Sets the point to the working memory
                    GameObject.Find("MoveLocationIndicator").GetComponent<UISprite>().alpha = 1;
                }

            }
        }

    }

    public void CheckingRighttargetAndFiring()
    {
        ray.origin = MuzzlePoint.transform.position;
        ray.direction = MuzzlePoint.transform.forward;

        if (Physics.Raycast(ray, out TargetCheckRaycastHit))
        {
            if (isFireHitClicked && (TargetCheckRaycastHit.collider) && (FireHit.transform.gameObject == TargetCheckRaycastHit.transform.gameObject) && (TargetCheckRaycastHit.transform.gameObject.tag == "Enemy")
                && (Vector3.Distance(this.gameObject.transform.position,TargetCheckRaycastHit.transform.gameObject.transform.position) < distanceCheck))            
            {
                TargetPoistion = TargetCheckRaycastHit.point;
                OnlyCannon.GetComponent<Cannon>().Fire();
            }
        }
    }
    public void ConstantFiringRockets()
    {
        if (FireHit.collider && (FireHit.collider.gameObject.tag == "Enemy"))                                //if you clicked on the target you can then rockets on that target
        {                                                                               //if you click on the ground and rockets are invoked they wonr be fired on that spot, you need to click on the target first

            fastRocketsFire = true;
            fastRocketCount = 0;
            fastRocketTimer = 0.2f;
        }
    }

    public void firingRockets()
    {
        if ((TargetCheckRaycastHit.collider != null) && (TargetCheckRaycastHit.transform.gameObject.tag == "Enemy") && (Vector3.Distance(this.gameObject.transform.position,TargetCheckRaycastHit.transform.gameObject.transform.position) < 100))                                                           // for firing rockets currently
        {
            
            fastRocketTimer -= Time.deltaTime;
            if (fastRocketTimer < 0 && fastRocketCount < 4)
            {
                Instantiate(FastRocket, LaunchingPoint[fastRocketCount].position, LaunchingPoint[fastRocketCount].rotation);            //instantiate back rockets
                fastRocketTimer = 0.2f;
                fastRocketCount++;
                if (fastRocketCount == 4)
                {
                    fastRocketsFire = false;
                }
            }
        }
    }
    
}
