/*
 * Controls a player soldier through taps and the RAIN AI. One tap on ground tagged Scene sends a
 * move target to working memory, and two taps within 0.25 seconds pick a fire target that the
 * soldier turns toward. Each frame a check ray looks ahead, and when it and the fire target both
 * hit objects tagged Enemy within 120 units, Fire shoots at most once per 0.5 seconds. Taps are
 * not counted while the UI camera's ButtonPress reports a press.
 */
using UnityEngine;
using System.Collections;
using RAIN.Core;
using UnityEngine.UI;

public class SoldierSystem : MonoBehaviour {

    public Transform MuzzlePoint;           //weapon shooting point
    public GameObject MuzzleFlash;
    public GameObject Bullet;

    public Transform checkRaycastPoint;

    /// <summary>
    /// Unscaled time since the first tap of a sequence, so the double-tap window keeps running when
    /// timeScale changes.
    /// </summary>
    private float timeCount;                //for wiether to hit or miss
    private int CountClicks;
    private float timerLimit = 0.25f;

    public RaycastHit checkHit;
    private RaycastHit MovementHit;        //hitinfo to tell location to movr
    [HideInInspector]
    public RaycastHit FireHit;          //hitinfo to tell location to fire
    
    private Ray MovementRay;
    private Ray FireRay;
    private Ray CheckRay;


    private Quaternion LookAt;
    private bool LookNow;
    private bool enableFire;
    private AIRig ai;

    private Transform MoveLocation;
    private Transform FireLocation;
    private UISprite moveSprite;
    private UISprite fireSprite;
    private float distanceBetweenPlayerAndEnemy;

    public AudioClip fireClip;

    void Awake()
    {
        ai = GetComponentInChildren<AIRig>();
        LookNow = false;
        enableFire = true;
        MoveLocation = GameObject.Find("TapLocationForMove").GetComponent<Transform>();
        FireLocation = GameObject.Find("TapLocationForFire").GetComponent<Transform>();
        moveSprite = GameObject.Find("MoveLocationIndicator").GetComponent<UISprite>();
        fireSprite = GameObject.Find("FireLocationIndicator").GetComponent<UISprite>();
        moveSprite.alpha = 0;
        fireSprite.alpha = 0;
    }

    void Update()
    {
        if (LookNow)
        {
            Vector3 direction = FireHit.point - this.transform.position;
            LookAt = Quaternion.LookRotation(direction);
            // Keeping only the quaternion's y and w turns the soldier about the vertical axis
            // without tilting.
            LookAt.x = 0;
            LookAt.z = 0;
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, LookAt, Time.deltaTime * 10);
        }

        if (MovementHit.collider != null)
        {
            // Arrival compares rounded x and z only and ignores height; 10.4 and 9.6 both round to
            // 10 and count as reached.
            if (Mathf.RoundToInt(this.transform.position.x) == Mathf.RoundToInt(MovementHit.point.x))
            {
                if (Mathf.RoundToInt(this.transform.position.z) == Mathf.RoundToInt(MovementHit.point.z))
                {
                    ai.AI.WorkingMemory.SetItem("LocationReached", true);
                }
            }
        }
        CheckRay.origin = checkRaycastPoint.position;
        CheckRay.direction = checkRaycastPoint.transform.forward;
        if (Physics.Raycast(CheckRay, out checkHit))
        {
            if(checkHit.collider.tag == "PlayerBullet")     //the player bullets shall not collide when passing the solider checkcollider
            {
                Destroy(checkHit.collider.gameObject);
            }
            
            // The test compares tags rather than objects, so any object tagged Enemy on the check
            // ray satisfies it while the fire target is an enemy.
            if (LookNow && (FireHit.collider != null) && (checkHit.collider != null) && (FireHit.transform.gameObject.tag == "Enemy") && (FireHit.transform.gameObject.tag == checkHit.transform.gameObject.tag))
            {
                distanceBetweenPlayerAndEnemy = Vector3.Distance(this.transform.position, checkHit.point);
                if (distanceBetweenPlayerAndEnemy < 120)
                {
                    fireSprite.alpha = 1;
                    moveSprite.alpha = 0;
                    Fire();
                }
            }
        }

        if (!GameObject.Find("UICamera").GetComponent<ButtonPress>().IsButtonPressed)
        {
            if (Input.GetMouseButtonDown(0))
            {
                CountClicks++;
            }
        }
        if (CountClicks >= 1 && CountClicks < 3)
        {
            timeCount += Time.unscaledDeltaTime;
            if (CountClicks == 2)
            {
                // A second tap 0.1 s after the first gives 0.1 - 0.25 < 0, so it counts as a fire
                // selection.
                if (timeCount - timerLimit < 0)
                {
                    timeCount = 0;
                    CountClicks = 0;
                    FireRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(FireRay.origin, FireRay.direction, out FireHit))
                    {
                        ai.AI.WorkingMemory.SetItem("PlayerMove", false);
                        ai.AI.WorkingMemory.SetItem("LocationReached", false);
                        LookNow = true;
                        fireSprite.alpha = 0;
                        moveSprite.alpha = 0;
                        FireLocation.position = FireHit.point + new Vector3(0, -3, 0);
                    }
                }
                else
                {
                    // Reached only when the second tap lands in the frame that pushes the timer to
                    // 0.25 s or more, and both taps are dropped.
                    timeCount = 0;
                    CountClicks = 0;
                }
            }

            // A lone tap becomes a move only after 0.25 s pass without a second tap. The move ray
            // uses the pointer position at that moment rather than at the tap.
            if (timeCount > timerLimit)
            {
                timeCount = 0;
                CountClicks = 0;
                MovementRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                // Hits on anything not tagged Scene are ignored, but the tap counter has already
                // been reset.
                if (Physics.Raycast(MovementRay.origin, MovementRay.direction, out MovementHit) && (MovementHit.transform.gameObject.tag == "Scene"))
                {
                    ai.AI.WorkingMemory.SetItem("PlayerMove", true);
                    ai.AI.WorkingMemory.SetItem("LocationReached", false);
                    ai.AI.WorkingMemory.SetItem("MoveToPosition", MovementHit.point);
                    // Clearing LookNow stops the turn toward the previous fire target.
                    LookNow = false;
                    MoveLocation.position = MovementHit.point;
                    fireSprite.alpha = 0;
                    moveSprite.alpha = 1;
                }
            }



        }
    }

    public void Fire()
    {
        
        if(enableFire)
        {
            this.GetComponent<AudioSource>().PlayOneShot(fireClip);
            Instantiate(MuzzleFlash, MuzzlePoint.position, MuzzlePoint.rotation);
            Instantiate(Bullet, MuzzlePoint.position, MuzzlePoint.rotation);
            
            // The 0.5 s lockout from FireWait drops calls rather than queueing them, while Update
            // may call Fire on every frame the aim test passes.
            enableFire = false;
            StartCoroutine(FireWait());
        }
    }

    IEnumerator FireWait()
    {
        yield return new WaitForSeconds(0.5f);
        enableFire = true;
    }

}
