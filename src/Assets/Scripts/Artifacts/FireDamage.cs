/*
 * Each hit deals fire damage against the enemy's fire resist. When fire evolution is on, the hit
 * also starts a burn that repeats the damage for a few seconds. evolveRoutine allows one burn per
 * enemy.
 */
using System.Collections;
using UnityEngine;

public class FireDamage : ElementDamage
{
    private void OnEnable()
    {
        // OnEnable runs before the base Start, so an evolved attack is queued ahead of Attack in
        // the delegate.
        if (Singleton<GameManager>.Instance.fireEvolve == true)
        {
            attackDelegate += EvolveAttack;
        }
    }

    public override void Attack(IDamageable target)
    {
        elementalDamage = stats.fireDamage.Value;
        // Expects an Enemy target, because this cast runs before the base class's type check.
        resist = ((Enemy)target).FireResist;
        base.Attack(target);
    }

    protected override void EvolveAttack(IDamageable target)
    {
        if (!evolveRoutine.ContainsKey(target))
        {
            // A duration of 4 and an interval of 1 give ticks at 0, 1, 2 and 3 seconds, which is
            // four hits.
            evolveRoutine.Add(target, StartCoroutine(FireEvolve(target, 4, 1)));
        }
    }

    public IEnumerator FireEvolve(IDamageable target, float duration, float interval)
    {
        Enemy enemy = target as Enemy;
        if (enemy != null)
        {
            enemy.fireEvolveAnimation.SetActive(true);
            float elapsedTime = 0f;

            while (elapsedTime < duration)
            {
                // Unity's == reports a destroyed enemy as null, so the entry is removed to free
                // its key.
                if (enemy == null) // Düşman null olursa
                {
                    StopCoroutine(evolveRoutine[target]);
                    evolveRoutine.Remove(target);
                    yield break;
                }
                target.TakeDamage(DamageCalculate());
                yield return new WaitForSeconds(interval);
                elapsedTime += interval;
            }

            if (enemy == null)
            {
                StopCoroutine(evolveRoutine[target]);
                evolveRoutine.Remove(target);
                yield break;
            }

            enemy.fireEvolveAnimation.SetActive(false);
            StopCoroutine(evolveRoutine[target]);
            evolveRoutine.Remove(target);
        }
    }
}
