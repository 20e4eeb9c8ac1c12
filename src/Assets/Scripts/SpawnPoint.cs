/*
 * Spawns waves of enemyType.numberOfEnemies prefabs at random offsets around this point, first
 * after one second and then every repeatRate seconds. Before each wave on an even round count, the
 * wave grows by one up to 26 and the interval shrinks by 0.5 while it is at least 2.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject enemyPrefab;
    public EnemyType enemyType;
    private float startDelay = 1;

    private void Start()
    {
        InvokeRepeating("Spawn", startDelay, enemyType.repeatRate);
    }

    private void Spawn()
    {     
        EnemyNumberAndRepeat();

        for (int i = 0; i < enemyType.numberOfEnemies; i++)
        {
            Instantiate(enemyPrefab, GetRandomPosition(),Quaternion.identity);     
        }
    }

    private void EnemyNumberAndRepeat()
    {
        if(RoundManager.roundCount % 2 == 0)
        {
            // A count of 25 still passes, so waves stop growing at 26.
            if(enemyType.numberOfEnemies <= 25)
            {
                enemyType.numberOfEnemies++;
                Debug.Log("enemy arttı");
            }

            // With a rate of 2 this yields 1.5, after which it no longer shrinks.
            if(enemyType.repeatRate >= 2)
            {
                enemyType.repeatRate -= 0.5f;
                // InvokeRepeating keeps its first rate, so it is cancelled and rescheduled to use
                // the new interval.
                CancelInvoke("Spawn");
                InvokeRepeating("Spawn", enemyType.repeatRate, enemyType.repeatRate);
                Debug.Log("süre kısaldı");
            }
        }
    }
    private Vector2 GetRandomPosition()
    {
        // Offsets range from -13 to 15 on x and -10 to 10 on y.
        return (Vector2)transform.position + new Vector2(Random.Range(-13f, 15f), Random.Range(-10f, 10f));
    }
}
