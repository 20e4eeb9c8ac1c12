/*
 * Enemy unit that holds three element resistances read by attacks. It stops to attack when it
 * bumps the player and blinks when a trigger touches it. At zero health or below, it plays a short
 * death animation, rolls a drop, gives 10 XP and destroys itself. Its starting health comes from
 * the shared EnemyType asset at Start.
 */
using System.Collections;
using UnityEngine;

public class Enemy : MonoBehaviour, IDamageable, IAttackable
{
    private EnemyMovement enemyMovement;

    /// <summary>
    /// All three start at 1. RandomEnemyModifier raises one of them, and FireDamage, WaterDamage
    /// and EnemyModifyWeight read them.
    /// </summary>
    [SerializeField] private float fireResist = 1f;
    [SerializeField] private float natureResist = 1f;
    [SerializeField] private float waterResist = 1f;
    
    public float FireResist 
    {
        get { return fireResist; }
        set { fireResist = value; }
    }

    public float NatureResist
    {
        get { return natureResist; }
        set { natureResist = value; }
    }

    public float WaterResist
    {
        get { return waterResist; }
        set { waterResist = value; }
    }

    [SerializeField] private float currenthealth;

    public PlayerStats playerStats;
    public EnemyType enemyType;
    private SpriteRenderer spriteRenderer;
    public Animator animator;
    private Rigidbody2D enemyRB;
    public GameObject dropItem;
    public PlayerLevel playerLevel;
    /// <summary>
    /// Effect objects that the fire and water evolve coroutines show while they run.
    /// </summary>
    public GameObject fireEvolveAnimation, waterEvolveAnimation;

    private void Start()
    {
        playerLevel = FindObjectOfType<PlayerLevel>();
        enemyRB = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
        currenthealth = enemyType.health;
    } 

    private void Awake()
    {
        enemyMovement = GetComponent<EnemyMovement>();
    }

    public void Attack(IDamageable target)
    {
        // enemyRB is only set in Start, so no attack happens before Start has run.
        if (target != null && enemyRB != null)
        {
            animator.SetTrigger("attack");
            // Movement stays stopped until OnCollisionExit2D sets IsMoving back to true.
            enemyMovement.IsMoving = false;
        }
    }

    public void TakeDamage(float damageAmount)
    {
        currenthealth -= damageAmount;
        if (currenthealth <= 0)
        {
            StartCoroutine(PlayDeathAnimationAndDie());
        }
    }

    private IEnumerator PlayDeathAnimationAndDie()
    {
        animator.SetBool("live", true);
        // The 0.3 second wait lets the death animation play before the object is destroyed.
        yield return new WaitForSeconds(0.3f);
        animator.SetBool("live", false);
        Die();
    }

    private void Die()
    {
        DropItem.DropCollectableItem(transform, dropItem);
        playerLevel.GainXP(10);
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        IDamageable target = collision.gameObject.GetComponent<IDamageable>();
        if (collision.gameObject.CompareTag("Player"))
        {
            Attack(target);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        enemyMovement.IsMoving = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        animator.SetTrigger("hurt");
        // This runs for any trigger contact, not only element attacks. Alpha 0.5 with 0.1 second
        // steps blinks twice over 0.3 seconds.
        StartCoroutine(FadeOut(0.5f, 0.1f));
    }

    public IEnumerator FadeOut(float fade, float time)
    {
        return FadeHelper.FadeOut(spriteRenderer, fade, time);
    }
}
