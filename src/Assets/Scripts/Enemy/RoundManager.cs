/*
 * Runs one timed round. On start it computes enemy health from the player stats and enemy type,
 * fills the timer, resets the player's health and shows the round number. Update counts the timer
 * down, and at zero EndRound changes every Enemy in the scene, raises the round count and loads
 * the CharacterScreen scene. roundCount is static, so the next round's instance shows the raised
 * number.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RoundManager : MonoBehaviour
{
    [SerializeField] private float roundDuration = 120f;
    /// <summary>
    /// Counts down from roundDuration using scaled frame time; with the default 120 a round lasts
    /// about 120 seconds of game time.
    /// </summary>
    [SerializeField] private float roundTimer;
    private bool isRoundActive;

    public TMP_Text textValue;

    /// <summary>
    /// Static fields belong to the type, not to the object, so this value outlives scene loads
    /// until ResetRoundCount sets it back to 1.
    /// </summary>
    public static int roundCount = 1; // Start with Round 1
    public EnemyType enemyType;
    private Enemy enemy;
    public PlayerStats playerStats;

    private void Start()
    {
        StartRound();
    }

    private void Update()
    {
        if (isRoundActive)
        {
            roundTimer -= Time.deltaTime;

            // EndRound clears isRoundActive, so the end of a round runs only once even though the
            // timer may go below zero.
            if (roundTimer <= 0f)
            {
                EndRound();
            }
        }
    }

    public static void ResetRoundCount()
    {
        roundCount = 1;
    }

    public void StartRound()
    {
        EnemyHealthCalculate.CalculateEnemyHealth(playerStats, enemyType);

        roundTimer = roundDuration;
        isRoundActive = true;

        // Reset the player's health
        ResetPlayerHealth();

        textValue.text = roundCount.ToString();
    }

    public void EndRound()
    {
        isRoundActive = false;

        // Modify enemy stats here
        ModifyEnemyStats();

        // Increase the round count
        roundCount++;

        LoadCharacterScreen();
    }

    private void ResetPlayerHealth()
    {
        // Find the player GameObject and reset its health
        Player player = FindObjectOfType<Player>();
        // If the scene has no Player, the health reset is skipped without an error.
        if (player != null)
        {
            player.ResetHealth();
        }
    }

    private void ModifyEnemyStats()
    {
        Enemy[] enemies = FindObjectsOfType<Enemy>();

        foreach (Enemy enemy in enemies)
        {
            EnemyModifyWeight.ModifyWeight(enemy);
        }
    }

    private void LoadCharacterScreen()
    {
        SceneManager.LoadScene("CharacterScreen");
    }

}
