/*
 * Activates an enemy tank once a player bullet hits it or IsPlayerInRange is set. Each frame the
 * turret turns toward the player and fires when the muzzle ray meets an object tagged Player. When
 * the tank is 200 or more units away, it writes a chase point into the RAIN AI working memory.
 * Firing is limited to once per 2.5 seconds by a flag and coroutine.
 */
using UnityEngine;
using System.Collections;
using RAIN.Core;

public class EnemyTankActiveOnHit : MonoBehaviour {

    [HideInInspector]
    public bool HitByPlayer;
    [HideInInspector]
    public bool IsPlayerInRange;

    public Transform EnemyTowerCannon;
    public Transform Player;
    public Transform EnemyTank;
    public Transform muzzlePointCannon;
    public GameObject CannonObject;
    public GameObject Particles;
    public GameObject EnemyRocket;
    private bool enableFire;
    private RaycastHit TargetCheckRaycastHit;

    

    private AIRig rig;
    private Ray ray;


    void Awake()
    {
        HitByPlayer = false;
        IsPlayerInRange = false;
        enableFire = true;
        rig = GetComponentInChildren<AIRig>();
    }

	// Update is called once per frame
	void Update () {
        
        if(HitByPlayer || IsPlayerInRange)
        {
            Vector3 direction = Player.position - EnemyTowerCannon.position;
            Quaternion lookAt = Quaternion.LookRotation(direction);

            // Zeroing x and z of the quaternion keeps the turret turning about the vertical axis
            // without tilting toward the player's height.
            lookAt.x = 0;
            lookAt.z = 0;
            EnemyTowerCannon.rotation = Quaternion.Slerp(EnemyTowerCannon.rotation, lookAt, Time.deltaTime * 5);
            ray.origin = muzzlePointCannon.transform.position;
            ray.direction = muzzlePointCannon.transform.forward;

            if (Physics.Raycast(ray, out TargetCheckRaycastHit) && TargetCheckRaycastHit.transform.gameObject.tag == "Player")                 //firing
            {
                EnemyFire();

            }

            if (Vector3.Distance(Player.position, EnemyTank.position) >= 200)                       //chasing
            {
                // The chase point sits 250 units back on x and z from the player, so a player at
                // (300, 0, 400) gives (50, 0, 150).
                Vector3 pos = Player.position - new Vector3(250, 0, 250);
                rig.AI.WorkingMemory.SetItem("EnemyTankPosition", pos);

            }
        }
	}

    void OnCollisionEnter(Collision collide)                                          //when hit the capsule collider becomes true mkaing tank cave at the player
    {
        // Nothing in this class clears HitByPlayer after Awake, so one hit keeps the tank tracking
        // the player.
        if (collide.gameObject.tag == "PlayerBullet")
        {
            HitByPlayer = true;
        }
    }

    void EnemyFire()
    {
        if (enableFire)
        {
            CannonObject.animation.Play("CannonAnimation");
            Instantiate(Particles, muzzlePointCannon.position, muzzlePointCannon.rotation);
            Instantiate(EnemyRocket, muzzlePointCannon.position, muzzlePointCannon.rotation);
            
            enableFire = false;
            StartCoroutine(EnableFireAgain());

        }
    }

    IEnumerator EnableFireAgain()
    {
        yield return new WaitForSeconds(2.5f);
        enableFire = true;
    }

}
