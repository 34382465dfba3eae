/*
 * Fires the cannon: an accepted Fire call plays its animation and spawns particles and a rocket at
 * the muzzle transform found by name in Awake. A coroutine then re-enables firing after 2.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Cannon : MonoBehaviour {

    public GameObject Explosion;
    public GameObject CannonObject;
    public GameObject Particles;
    public GameObject rocket;
    private Transform muzzlePointCannon;
    private bool enableFire;
    private int i;
    private GameObject Muzzle;

    void Awake()
    {
        enableFire = true;
        muzzlePointCannon = GameObject.Find("MuzzleFlashPointCannon").GetComponent<Transform>();
    }

	// Update is called once per frame
	void Update () {

	}

    public void Fire()
    {
        if(enableFire)
        {
            CannonObject.animation.Play("CannonAnimation");
            Instantiate(Particles, muzzlePointCannon.position, muzzlePointCannon.rotation);
            Instantiate(rocket, muzzlePointCannon.position, muzzlePointCannon.rotation);

            // Clearing the flag before the coroutine starts makes calls during the lockout do
            // nothing, and they are not queued.
            enableFire = false;
            StartCoroutine(EnableFireAgain());
        }
    }

    public void Rockets()
    {

    }

    IEnumerator EnableFireAgain()
    {
        yield return new WaitForSeconds(2.5f);
        enableFire = true;
    }

}
