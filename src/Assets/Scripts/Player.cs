/*
 * Tracks player health. Enemy contact costs 1 health, then opens a 0.9 second window in which
 * further hits are ignored while the sprite blinks. Reaching zero shows the game-over screen and
 * pauses time. Meat pickups refill health to the stat maximum, and the health sprite refreshes
 * every frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour, IDamageable
{
    public PlayerStats stats;

    [SerializeField] private float currentHealth;
    private bool isAtackable = true;
    private SpriteRenderer spriteRenderer;
    public Image healthImage;
    public Sprite[] healthSprites;
    public GameObject GameOverScreen;
    public GameObject restoreHealthAnimation;

    public float CurrentHealth
    {
        get { return currentHealth; }
        set { currentHealth = value; }
    }

    private void Start()
    {
        GameOverScreen.SetActive(false);
        currentHealth = stats.health.Value;
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        UpdateHealthImage();
    }

    public void TakeDamage(float damageAmount)
    {
        
        // Both zero health and the invulnerability window block damage. The blink at 0.3 seconds a
        // step also lasts 0.9 seconds, matching the window.
        if (currentHealth != 0 && isAtackable == true)
        {
            currentHealth -= damageAmount;
            StartCoroutine(FadeOut(0.5f, 0.3f));
            StartCoroutine(DontAtackable(0.9f));
        }

        UpdateHealthImage();

        if (currentHealth <= 0)
        {
            Die();
        }
       
    }
    private void UpdateHealthImage()
    {
        // Health is truncated to an index, so healthSprites needs one sprite for each whole health
        // value from 0 to the maximum.
        healthImage.sprite = healthSprites[(int)currentHealth];
    }

    private void Die()
    {
        GameOverScreen.SetActive(true);
        Time.timeScale = 0f;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            TakeDamage(1f);
        }   

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject collectable = collision.gameObject;

        if (collectable.CompareTag("Meat"))
        {
            StartCoroutine(RestoreHealth.restoreHealth(this));
            // Meat sets health back to the full stat value rather than adding a fixed amount.
            ResetHealth();
            UpdateHealthImage();
            Destroy(collectable);
        }    
        
    }

    public IEnumerator FadeOut(float fade, float time)
    {
        return FadeHelper.FadeOut(spriteRenderer, fade, time);
    }

    public IEnumerator DontAtackable(float time)
    {
        isAtackable = false;
        yield return new WaitForSeconds(time);
        isAtackable = true;
    }

    public void ResetHealth()
    {
        currentHealth = stats.health.Value;
    }

}
