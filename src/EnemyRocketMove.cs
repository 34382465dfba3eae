/*
 * Flies the object toward the player tank's position, read once in Awake, by up to 20 units per
 * frame.
 */
using UnityEngine;

public class EnemyRocketMove : MonoBehaviour {

    private Vector3 PlayerPosition;

    void Awake()
    {
        PlayerPosition = GameObject.FindGameObjectWithTag("PlayerTank").GetComponent<Transform>().position;
    }

	// Update is called once per frame
	void Update () {

        transform.position = Vector3.MoveTowards(transform.position, PlayerPosition, 20);
        
    }
}
