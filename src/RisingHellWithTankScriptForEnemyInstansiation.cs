using UnityEngine;

public class RisingHellWithTankScriptForEnemyInstansiation : MonoBehaviour {

    public GameObject SpecialEnemy;             //a diffrent enemy is to be instantiated on a secondary level in the game on a diffrent script attached to this one in the editor
    public Transform SpecialEnemyPosition;      //use this to set position of special enemy spawn

    private float timer;
    private int numberOfEnemyInstantiate;       //the number of enemy instantiated are 5

    void Awake()
    {
        timer = 5;
        numberOfEnemyInstantiate = 5; 
    }

    void Update()
    {
        if (Application.loadedLevel == 1 && GameObject.Find("CompletionPoint").GetComponent<MissionDestination>().enemyKilled > 5)                   //once 5 enemies are killed special enemy/tank spawn
        {
            timer -= Time.deltaTime;
            if(timer < 0 && numberOfEnemyInstantiate>0)
            {
                Instantiate(SpecialEnemy, SpecialEnemyPosition.position, Quaternion.identity);                                              //special enemy is to be spawned the moment condition is true
                timer = 5;                                          //gap of 5 sec between special enemies
                numberOfEnemyInstantiate--;
            }

        }

    }


}
