using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string Run(string command) => Program.Run(command);

    // A new start of the game: the scripts' statics as a fresh program has them, a fixed random draw.
    public static void New()
    {
        // Statics outlive a test; unreset, one test's rounds, speeds and weights leak into the
        // next.
        RoundManager.ResetRoundCount();
        RotateAroundCharacter.ResetrotationSpeed();
        DropItem.dropChance = 5;
        EnemyModifyWeight.fireWeight = EnemyModifyWeight.natureWeight = EnemyModifyWeight.waterWeight = 1;
        UnityEngine.Random.InitState(7);
        Scenes.Start();
    }

    // Start, the ten points into one element, Skip: mainScene after its first frame.
    public static void ToMainScene(string element = "Fire")
    {
        New();
        Run("click Start");
        for (int i = 0; i < 10; i++)
        {
            Run("click " + element);
        }
        Run("click Skip");
    }

    /// <summary>
    /// Only active objects are found; a missing name throws.
    /// </summary>
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// Reads the private field by reflection: renaming it, or making it other than float, makes
    /// this throw.
    /// </summary>
    public static float Health(Enemy enemy) => (float)typeof(Enemy).GetField("currenthealth", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(enemy);

    public static Enemy Spawn(Vector3 position)
    {
        GameObject prefab = Object.FindObjectOfType<SpawnPoint>().enemyPrefab;
        return Object.Instantiate(prefab, position, Quaternion.identity).GetComponent<Enemy>();
    }
}
