/*
 * Deals nature elemental damage to enemies and, once the game manager's natureEvolve flag is on,
 * starts an endless coroutine that heals the player by one point every five seconds, never above
 * the health stat's value. NatureEvolve sets isHealing before its first yield, so Update starts it
 * only once.
 */
using System.Collections;
using UnityEngine;

public class NatureDamage : ElementDamage
{
    public Player player;
    private bool isHealing = false;

    private void Update()
    {
        if (Singleton<GameManager>.Instance.natureEvolve && !isHealing)
        {
            StartCoroutine(NatureEvolve());
        }
    }

    public override void Attack(IDamageable target)
    {
        elementalDamage = stats.natureDamage.Value;
        resist = ((Enemy)target).NatureResist;
        base.Attack(target);
    }

    protected override void EvolveAttack(IDamageable target) { }

    public IEnumerator NatureEvolve()
    {
        isHealing = true;
        while (true)
        {
            if (player.CurrentHealth < player.stats.health.Value)
            {
                player.CurrentHealth += 1f;

                // Clamps the result: with health 6 and 5.5 current, 6.5 becomes 6.
                if (player.CurrentHealth > player.stats.health.Value)
                {
                    player.CurrentHealth = player.stats.health.Value;
                }

                StartCoroutine(RestoreHealth.restoreHealth(player));
            }

            yield return new WaitForSeconds(5);
        }
    }

}
