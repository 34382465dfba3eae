using UnityEngine;

public class Player_Solidier_Bullet_Move : MonoBehaviour {

    public Vector3 target;

    void Awake()
    {
        target = Vector3.zero;
    }

	// Update is called once per frame
	void Update () {
        if (GameObject.Find("PlayerSolidier").GetComponent<SoldierSystem>().checkHit.collider)
        {
            target = GameObject.Find("PlayerSolidier").GetComponent<SoldierSystem>().checkHit.transform.gameObject.transform.position;        //just for movement purposes
            transform.position = Vector3.MoveTowards(transform.position, target, 100);
            Destroy(this.gameObject, 2);        //destroyed at 2 sec just for aesthestics
        }

        if(target == Vector3.zero)          //destroy if bullet not hit target
        {
            Destroy(this.gameObject);
        }
	}
}
