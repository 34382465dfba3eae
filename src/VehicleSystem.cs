/*
 * Controls an enemy vehicle's turret and targets the "PlayerTank" transform unless Player was
 * assigned. When playerInBigEye is true, it writes the player's position into RAIN memory. It
 * engages when IsPlayerInRange is true, or when it was hit and the player is within 100 units.
 * While engaged it yaws the gun toward the player and fires every 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class VehicleSystem : MonoBehaviour
{

	[HideInInspector]
	public bool HitByPlayer;
	[HideInInspector]
	public bool IsPlayerInRange;
	public Transform Player;
	public Transform VehicleGun;
	public GameObject MuzzleFlash;
	public GameObject bullet;
	public GameObject MuzzlePoint;
	[HideInInspector]
	public bool playerInBigEye;
	[HideInInspector]
	public bool enableFire;
	RAIN.Core.AIRig rig;
	float distanceBetweenPlayerEnemyVehicle;

	void Awake ()
	{
		if (!Player) {
			Player = GameObject.FindGameObjectWithTag ("PlayerTank").GetComponent<Transform> ();
				
		}

		playerInBigEye = false;
		HitByPlayer = false;
		IsPlayerInRange = false;
		enableFire = true;
		rig = GetComponentInChildren<RAIN.Core.AIRig> ();
	}

	void Update ()
	{
		if (playerInBigEye) {
			rig.AI.WorkingMemory.SetItem<Vector3> ("targetPoistion", Player.position);
		}
		distanceBetweenPlayerEnemyVehicle = Vector3.Distance (transform.position, Player.position);
		if ((HitByPlayer && distanceBetweenPlayerEnemyVehicle < 100) || IsPlayerInRange) {
			Vector3 dir = Player.position - VehicleGun.position;
			Quaternion q = Quaternion.LookRotation (dir);
			// Zeroing x and z leaves only rotation about the vertical axis, so the gun turns
			// toward the player without tilting.
			q.x = 0;
			q.z = 0;
			VehicleGun.rotation = Quaternion.Slerp (VehicleGun.rotation, q, Time.deltaTime * 5.0f);
			EnemyFire ();
		}
	}

	void EnemyFire ()
	{
		// Unlike MarineFire, this fires with no line-of-sight raycast. Each bullet aims at the
		// player's position at the moment it fires.
		if (enableFire) {
			audio.Play ();
			Instantiate (MuzzleFlash, MuzzlePoint.transform.position, MuzzlePoint.transform.rotation);
			GameObject BulletAssign = (GameObject)Instantiate (bullet, MuzzlePoint.transform.position, MuzzlePoint.transform.rotation);
			BulletAssign.GetComponent<VehicleBulletMove> ().PlayerPosition = Player.position;
			enableFire = false;
			StartCoroutine (EnableFireAgain ());
		}
	}

	IEnumerator EnableFireAgain ()
	{
		yield return new WaitForSeconds (0.5f);
		enableFire = true;
	}

	void OnCollisionEnter (Collision collide)
	{
		// HitByPlayer is never cleared, so one hit keeps the vehicle engaging whenever the player
		// is within 100 units.
		if (collide.gameObject.tag == "PlayerBullet") {
			HitByPlayer = true;
		}
	}
}
