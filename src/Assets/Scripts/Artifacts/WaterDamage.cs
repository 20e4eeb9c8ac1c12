/*
 * Each hit deals water damage against the enemy's water resist. When water evolution is on, the
 * hit also slows the enemy for a while. evolveRoutine allows one slow per enemy, so repeat hits
 * during it only deal damage.
 */
using System.Collections;
using UnityEngine;

public class WaterDamage : ElementDamage
{
    private void OnEnable()
    {
        if (Singleton<GameManager>.Instance.waterEvolve == true)
        {
            attackDelegate += EvolveAttack;
        }
    }

    public override void Attack(IDamageable target)
    {
        elementalDamage = stats.waterDamage.Value;
        resist = ((Enemy)target).WaterResist;
        base.Attack(target);
    }

    protected override void EvolveAttack(IDamageable target)
    {
        if (!evolveRoutine.ContainsKey(target))
        {
            // The 2 is the length of the slow in seconds, and 0.3 is the move speed used while it
            // lasts.
            evolveRoutine.Add(target, StartCoroutine(WaterEvolve(target, 2, 0.3f)));
        }
    }
    public IEnumerator WaterEvolve(IDamageable target, float duration, float slowSpeed)
    {
        Enemy enemy = target as Enemy;
        
        if (enemy != null)
        {
            EnemyMovement enemyMovement = enemy.GetComponent<EnemyMovement>();
            Rigidbody2D rigidbody2D = enemy.GetComponent<Rigidbody2D>();

            enemy.waterEvolveAnimation.SetActive(true);
            enemyMovement.currentMoveSpeed = slowSpeed;
            // Mass 20 makes the slowed enemy hard to push; afterwards mass is set to 1, not back
            // to its earlier value.
            rigidbody2D.mass = 20;

            yield return new WaitForSeconds(duration);

            if (enemy == null) // Düşman null olursa
            {
                StopCoroutine(evolveRoutine[target]);
                evolveRoutine.Remove(target);
                yield break;
            }

            enemyMovement.currentMoveSpeed = enemyMovement.enemyType.MoveSpeed;
            rigidbody2D.mass = 1;
            enemy.waterEvolveAnimation.SetActive(false);
            StopCoroutine(evolveRoutine[target]);
            evolveRoutine.Remove(target);
        }
    }
}
