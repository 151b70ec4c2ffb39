/*
 * Spawns enemy prefabs at random spawn points, keeping a live count capped at 50. Awake fills up
 * to the cap at once, then SpawnOne repeats every spawnTime seconds and tops up only after
 * SubEnemy has lowered the count.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public GameObject[] enemies;
    public Transform[] spawnPoints;
    private int enemyCnt = 0;

    public float spawnTime = 10f;        

    void Awake ()
    {
        Spawn();
        // First repeat comes spawnTime seconds after Awake, then every spawnTime seconds.
        InvokeRepeating ("SpawnOne", spawnTime, spawnTime);
    }


    void Spawn ()
    {
        while (enemyCnt < 50) {
            SpawnOne();
        }
    }

    void SpawnOne ()
    {

        if (enemyCnt < 50) {
            // Integer Random.Range excludes the upper bound, so indexes stay inside both arrays.
            int spawnPointIndex = Random.Range (0, spawnPoints.Length);
            int rand = Random.Range (0, enemies.Length);

            Instantiate(enemies[rand], spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);

            enemyCnt++;
        }


    }

    void Update ()
    {

    }

    public int GetEnemyCnt() {
        return enemyCnt;
    }

    public void SubEnemy() {
        enemyCnt--;
    }
}
