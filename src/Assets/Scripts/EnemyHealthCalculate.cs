/*
 * Grows the shared enemy health using the player's total elemental damage.
 */
using UnityEngine;

public static class EnemyHealthCalculate
{

    public static void CalculateEnemyHealth(PlayerStats playerStats, EnemyType enemyType)
    {
        float totalElementalDamage = playerStats.fireDamage.Value + playerStats.natureDamage.Value + playerStats.waterDamage.Value;

        // Example: health 1 and a damage total of 30 give 1 + 30 / 2 = 16.
        enemyType.health += totalElementalDamage / (1 + 1 * enemyType.health);
    }

 }
