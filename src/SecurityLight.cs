/*
 * Raises an alarm when the "Player" enters this trigger in scene 0. It sets playerinSight, plays
 * this object's audio, turns every projector red and plays "SecuritySystem" audio 2 s later. While
 * playerinSight is true, Update spawns alertSolider every 5 s up to a cap that depends on the
 * scene. LightMove stops rotating the light while playerinSight is true.
 */
using UnityEngine;
using System.Collections;

public class SecurityLight : MonoBehaviour
{
	public GameObject alertSolider;
	public bool playerinSight;
    Vector3 playerPosition;
    int count=0;
    public GameObject[] projectors;
	public Vector3 level1Position;
	float timer;
	void Awake ()
	{
		timer = 5.0f;
		count = 0;
        if (GameObject.FindGameObjectWithTag("Player"))
        {
        playerPosition = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position;
        }
		playerinSight = false;
	}
    void Update()
    {
        // count is checked before it increments, so scene 0 spawns 11 soldiers (count 0 through
        // 10) and then stops.
        if (Application.loadedLevel == 0&&playerinSight&&count<=10)
        {
            timer-=Time.deltaTime;
            if (timer < 0)
            {
                count++;
                timer = 5.0f;
                playerPosition = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position;
                // Spawns at the player's height, within ±200 units on x and between 300 and 100
                // units below the player on z.
                Instantiate(alertSolider, new Vector3(Random.Range(playerPosition.x-200, playerPosition.x + 200), playerPosition.y, Random.Range(playerPosition.z-300, playerPosition.z - 100)), Quaternion.identity);
            }
        }
		// Scene 1 uses a cap of 4, giving 5 spawns, always at the fixed level1Position.
		if (Application.loadedLevel == 1 && playerinSight && count <= 4) {
			timer -= Time.deltaTime;
			if (timer < 0.0f) {
				count++;
				timer = 5.0f;
				playerPosition = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position;
				Instantiate (alertSolider, level1Position, Quaternion.identity);
			}
		}
    }
    void OnTriggerEnter(Collider collide)
    {
	
		// The trigger sets playerinSight only in scene 0, and only for the "Player" tag.
		if (collide.gameObject.tag == "Player"&&Application.loadedLevel==0) {
			playerinSight = true;
			GetComponent<AudioSource>().Play ();
            StartCoroutine(warning());
            for (int i = 0; i < projectors.Length; i++)
            {
                
                projectors [i].GetComponent<Projector>().material.color = Color.red;
            }
		}
	}


		IEnumerator warning ()
		{
		yield return new WaitForSeconds(2.0f);
		GameObject.Find("SecuritySystem").GetComponent<AudioSource>().Play();
		}
		}
