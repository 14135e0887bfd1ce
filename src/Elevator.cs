using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Carries the player up one floor at a time; boarding advances the target only after every enemy
/// on the current floor has called enemyDead.
/// </summary>
public class Elevator : MonoBehaviour
{
    /// <summary>
    /// Count per floor index; Start loads entry 0 into enemiesLeft.
    /// </summary>
    int[] enemies = { 8, 32, 1, 0 };//enemies per floor

    Vector3[] floor =
        { new Vector3(0,0,0),
        new Vector3(0,0,0),
        new Vector3(0,0,0),
        new Vector3(0,0,0)
        };//the floor elevations

    private int enemiesLeft;
    private bool levelComplete;
    private int floorNum;
    public Transform player;

    // Start is called before the first frame update
    void Start()
    {
        levelComplete = false;
        floorNum = 0;
        // Real floor heights are set here, replacing the zeroed initializer.
        floor[0] =  new Vector3(-7,0,243);
        floor[1] =  new Vector3(-7,95,243);
        floor[2] =  new Vector3(-7,195.5f,243);
        floor[3] =  new Vector3(-7,270,243);
        enemiesLeft = enemies[floorNum];
    }

    // Update is called once per frame
    void Update()
    {
        // Respawn point follows the elevator every frame, 2 units above its origin.
        player.gameObject.GetComponentInChildren<ThirdPersonUserControl>().setSpawn(this.transform.position.x, this.transform.position.y + 2, this.transform.position.z);
        // Climbs 0.5 per frame rather than per second, so the last step can end up to 0.5 above
        // the target; 0 to 95 takes 190 frames.
        if (this.transform.position.y < floor[floorNum].y)//check the elevator does not overshoot the destination
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + .5f, this.transform.position.z);
            player.position = new Vector3(player.position.x, player.position.y + .5f, player.position.z);//elevate the player as well
        }



        //elevator's collision box moves up to the next level when all monsters on this level have died
        //it also moves the player if the player is standing on it
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            if (levelComplete)
            {
                // Boarding after a clear moves the target up one floor and loads that floor's
                // enemy count.
                floorNum++;
                enemiesLeft = enemies[floorNum];
                levelComplete = false;
            }
        }
    }

    public void enemyDead()//unity doesn't let me access enemy count in child classes
    {
        // levelComplete is set only when the count reaches exactly zero.
        enemiesLeft--;
        if (enemiesLeft == 0)
            levelComplete = true;
    }



    public int getFloor()
    {
        return floorNum;
    }


}
