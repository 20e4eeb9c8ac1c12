/*
 * Base class for element attacks. When its trigger touches an object tagged Enemy, it invokes
 * attackDelegate, which holds Attack from Start on and may also hold EvolveAttack once evolved.
 * Subclasses set elementalDamage and resist before calling the base Attack, which applies the
 * shared damage formula.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ElementDamage : MonoBehaviour, IAttackable
{
    public PlayerStats stats;
    public Animator animator;
    protected float resist;
    protected float elementalDamage;
    public delegate void AttackDelegate(IDamageable target);
    public AttackDelegate attackDelegate;

    protected virtual void Start()
    {
        animator = GetComponent<Animator>();
        attackDelegate += Attack;
    }

    public virtual void Attack(IDamageable target)
    {
        if (target != null && target is Enemy)
        {
            target.TakeDamage(DamageCalculate());
        }
    }

    public virtual float DamageCalculate()
    {
        return ElementalDamageCalculate.CalculateDamageGiven(elementalDamage, resist);
    }

    public virtual void Evolve()
    {
        attackDelegate += EvolveAttack;
    }

    protected virtual void EvolveAttack(IDamageable target) { }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            IDamageable enemy = collision.GetComponent<IDamageable>();
            if (enemy != null)
            {
                attackDelegate?.Invoke(enemy);
            }
        }
    }

    /// <summary>
    /// Allows one running effect per target. Subclasses add an entry when an effect starts and
    /// remove it when it ends, so a hit cannot stack a second effect.
    /// </summary>
    protected Dictionary<IDamageable, Coroutine> evolveRoutine = new Dictionary<IDamageable, Coroutine>();
}
