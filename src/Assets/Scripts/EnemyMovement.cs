/*
 * Moves an enemy's Rigidbody2D straight toward the Player found at Start, at currentMoveSpeed, and
 * turns its sprite to face that player. Setting IsMoving false holds it still. Any trigger
 * contact, unless waterEvolve is on, runs SlowDown, which sets the speed to 0.5 for half a second
 * and then restores enemyType.MoveSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public Transform target;
    private Transform enemy;
    public EnemyType enemyType;
    private bool isMoving = true;
    public float currentMoveSpeed;
    private Rigidbody2D rb;
    public SpriteRenderer spriteRenderer;

    public bool IsMoving
    {
        get { return isMoving; }
        set { isMoving = value; }
    }
    void Start()
    {
        currentMoveSpeed = enemyType.MoveSpeed;
        enemy = GetComponent<Transform>();
        target = FindObjectOfType<Player>().transform;
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (target != null && isMoving == true)
        {
            Vector2 direction = (target.position - transform.position).normalized;
            // Velocity is rewritten every frame, so a speed change in SlowDown shows up on the
            // next Update.
            rb.velocity = direction * currentMoveSpeed;
        }

        else if (isMoving == false)
        {
            rb.velocity = Vector2.zero;
        }

        // The sprite is unflipped while the enemy is left of its target and flipped otherwise.
        if (enemy.position.x < target.position.x)
        {
            spriteRenderer.flipX = false;
        }

        else
        {
            spriteRenderer.flipX = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!Singleton<GameManager>.Instance.waterEvolve)
        {
            StartCoroutine(SlowDown(0.5f, 0.5f));
        }
        
    }

    /// <summary>
    /// Overlapping calls each restore the base speed when their own wait ends, so the first to
    /// finish ends the slow for all.
    /// </summary>
    public IEnumerator SlowDown(float time, float slowSpeed)
    {
        currentMoveSpeed = slowSpeed;
        yield return new WaitForSeconds(time);
        currentMoveSpeed = enemyType.MoveSpeed;
    }
}
