/*
 * Spawns one obstacle at a time at this object's position. The kind is picked at random from those
 * whose toggle is on, and the obstacle moves at the ground's speed. When anything enters this
 * trigger, the old obstacle is destroyed and a new one spawned; a collected coin also spawns the
 * next one. PlayerController reads and writes isMole, moleJumpTriggered and currentObstacle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Spawner : MonoBehaviour
{
    public GameObject[] obstacles;

    public ScrollGround scrollGround;

    public GameObject currentObstacle;

    public bool isMole;

    public bool moleJumpTriggered;

    // UI Elements
    public Toggle[] objToggles;

    /// <summary>
    /// Indexed by ObstacleTypes, as are obstacles and objToggles, so their orders must match.
    /// </summary>
    bool[] obstaclesToSpawn;
    enum ObstacleTypes
    {
        cactus,
        pterodactyl,
        coin,
        mole
    }

    private void Start()
    {
        obstaclesToSpawn = new bool[4];
        for (int i = 0; i < obstaclesToSpawn.Length; i++)
        {
            obstaclesToSpawn[i] = true;
        }
    }


    public void SpawnObstacle()
    {
        isMole = false;
        moleJumpTriggered = false;
        // Redraws until it hits an enabled kind. HandleToggles keeps at least one kind enabled, so
        // the loop ends.
        int randomIdx = Random.Range(0, obstaclesToSpawn.Length);
        while (!obstaclesToSpawn[randomIdx])
        {
            randomIdx = Random.Range(0, obstaclesToSpawn.Length);
        }
        Vector3 spawnPoint = transform.position;
        if (randomIdx == (int)ObstacleTypes.pterodactyl)
        {
            spawnPoint += new Vector3(0f, 1f); 
        }

        GameObject obs = Instantiate(obstacles[randomIdx], spawnPoint, transform.rotation);
        // Negated because Obstacle adds scrollSpeed to x. A ground speed of 1.5 moves the obstacle
        // left at 1.5.
        obs.GetComponent<Obstacle>().scrollSpeed = -scrollGround.scrollSpeed;
        currentObstacle = obs;

        if (randomIdx == (int)ObstacleTypes.mole)
        {
            isMole = true;
        }
    }



    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(currentObstacle);
        SpawnObstacle();
    }

    public void GameOver()
    {
        currentObstacle.SetActive(false);
    }

    public void ToggleCactus()
    {
        obstaclesToSpawn[(int)ObstacleTypes.cactus] = !obstaclesToSpawn[(int)ObstacleTypes.cactus];
        HandleToggles();
    }

    public void TogglePterodactly()
    {
        obstaclesToSpawn[(int)ObstacleTypes.pterodactyl] = !obstaclesToSpawn[(int)ObstacleTypes.pterodactyl];
        HandleToggles();
    }

    public void ToggleCoin()
    {
        obstaclesToSpawn[(int)ObstacleTypes.coin] = !obstaclesToSpawn[(int)ObstacleTypes.coin];
        HandleToggles();
    }

    public void ToggleMole()
    {
        obstaclesToSpawn[(int)ObstacleTypes.mole] = !obstaclesToSpawn[(int)ObstacleTypes.mole];
        HandleToggles();
    }

    int CountEnabledToggles()
    {
        int count = 0;
        for (int i = 0; i < obstaclesToSpawn.Length; i++)
        {
            if (obstaclesToSpawn[i])
            {
                count++;
            }
        }

        return count;
    }

    void HandleToggles()
    {
        // With one kind left, its toggle is made non-interactable so it can't be switched off. For
        // example, turning off three of the four kinds locks the last one.
        if (CountEnabledToggles() == 1)
        {
            for (int i = 0; i < obstaclesToSpawn.Length; i++)
            {
                if (obstaclesToSpawn[i])
                {
                    objToggles[i].interactable = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < obstaclesToSpawn.Length; i++)
            {
                objToggles[i].interactable = true;
            }
        }
    }
}
