/*
 * Controls an enemy soldier. The target is the object tagged "Player" in scene 0 and "PlayerTank"
 * in other scenes. When playerSeenBigEye is true, it writes the player's position into the RAIN
 * AI's working memory. When PlayerSeen is true, or the soldier was hit by a player bullet and the
 * player is within 100 units, it deactivates child 4, plays the idle clip, turns toward the player
 * and calls Fire. Fire shoots only if a ray from CheckRaycastPoint hits the "Player" tag, and a
 * 0.5 s cooldown limits attempts.
 */
using UnityEngine;
using System.Collections;

public class MarineFire : MonoBehaviour
{

	public GameObject Muzzle;
	public GameObject Bullet;
	public GameObject FiringPosition;
	public GameObject CheckRaycastPoint;
	[HideInInspector]
	public RaycastHit hit;
	GameObject bulletAssign;
	Ray ray;
	bool HitByPlayer;
	[HideInInspector]
	public bool playerSeenBigEye;
	[HideInInspector]
	public bool PlayerSeen;
	public GameObject Player;
	bool fireEnable;
	Quaternion LookTowadsPlayer;
	public AnimationClip Idle;
	public AudioClip fireClip;
	float distanceBetweenPlayerAndEnemy;
	/// <summary>
	/// Taken from the children in Awake; Update uses it to write the target into AI memory.
	/// </summary>
	RAIN.Core.AIRig ai;
	void Awake ()
	{
		ai = GetComponentInChildren<RAIN.Core.AIRig> ();
		if (Application.loadedLevel == 0) {
			Player = GameObject.FindGameObjectWithTag ("Player");
		} else {
			Player = GameObject.FindGameObjectWithTag ("PlayerTank");
		}
        
		PlayerSeen = false;
		fireEnable = true;
		HitByPlayer = false;
		ray.origin = CheckRaycastPoint.transform.position;
		ray.direction = CheckRaycastPoint.transform.forward;
	}

	void Update ()
	{
		if (playerSeenBigEye) {
			// The key is stored with this exact spelling, so anything that reads it must use the
			// same string.
			ai.AI.WorkingMemory.SetItem<Vector3> ("targetPoistion", Player.transform.position);
		}
		if (Player) {
			distanceBetweenPlayerAndEnemy = Vector3.Distance (Player.transform.position, transform.position);
		}
		// HitByPlayer is never reset, so after one hit the soldier engages whenever the player is
		// within 100 units.
		if ((HitByPlayer && distanceBetweenPlayerAndEnemy < 100) || PlayerSeen) {
			transform.GetChild (4).gameObject.SetActive (false);
			animation.clip = Idle;
			animation.Play ();
			Vector3 dir = Player.transform.position - transform.position;
			LookTowadsPlayer = Quaternion.LookRotation (dir);
			// Multiplying by Time.deltaTime by 5 turns the soldier toward the player gradually, at
			// a rate that doesn't depend on frame rate.
			transform.rotation = Quaternion.Slerp (transform.rotation, LookTowadsPlayer, Time.deltaTime * 5.0f);
			Fire ();
		}

	}

	public void Fire ()
	{
		// The ray is rebuilt from CheckRaycastPoint's current pose, and the cooldown starts even
		// on a miss, so at most one raycast runs every 0.5 s.
		if (fireEnable) {
			ray.origin = CheckRaycastPoint.transform.position;
			ray.direction = CheckRaycastPoint.transform.forward;
			if (Physics.Raycast (ray, out hit)) {
				Debug.DrawRay (ray.origin, hit.point - ray.origin);
				if (hit.transform.gameObject.tag == "Player") {
					GetComponent<AudioSource>().PlayOneShot(fireClip);
					Instantiate (Muzzle, FiringPosition.transform.position, FiringPosition.transform.rotation);
					bulletAssign = (GameObject)Instantiate (Bullet, FiringPosition.transform.position, FiringPosition.transform.rotation);
					// The bullet flies to the point the ray hit, not to the player's centre.
					bulletAssign.GetComponent<VehicleBulletMove> ().PlayerPosition = hit.point;
				}
			}
			fireEnable = false;
			StartCoroutine (Wait ());
		}
	}

	IEnumerator Wait ()
	{
		yield return new WaitForSeconds (0.5f);
		fireEnable = true;
	}

	void OnCollisionEnter (Collision collide)
	{
		if (collide.gameObject.tag == "PlayerBullet") {
			HitByPlayer = true;
		}
	}
}
