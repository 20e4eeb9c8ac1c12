/*
 * Sends a game-over click back to the start screen after undoing state that survives scene loads:
 * the player and enemy stat assets, the time scale, objects tagged DontDestroyOnLoad, and the
 * static round count, rotation speed and drop chance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Button gameOverButton;
    public PlayerStats playerStats;
    public EnemyType enemyType;

    private void Start()
    {
        
    }

    private void Awake()
    {
        // Wired in Awake so the listener exists before the first frame.
        gameOverButton.onClick.AddListener(() => OnGameOverButtonClick());
    }

    public void OnGameOverButtonClick()
    {
        playerStats.ResetValues();
        enemyType.ResetValues();
        
        // Restores normal time in case play was paused with timeScale 0.
        Time.timeScale = 1f;
        DestroyDontDestroyOnLoadObjects();
        RoundManager.ResetRoundCount();
        RotateAroundCharacter.ResetrotationSpeed();
        DropItem.dropChance = 5f;
        SceneManager.LoadScene("StartScreen");
    }

    private void DestroyDontDestroyOnLoadObjects()
    {
        // This Unity lookup returns only active objects with the tag.
        GameObject[] dontDestroyOnLoadObjects =
            GameObject.FindGameObjectsWithTag("DontDestroyOnLoad");

        foreach (GameObject dontDestroyOnLoadObject in dontDestroyOnLoadObjects)
        {
            Destroy(dontDestroyOnLoadObject);
        }
    }


}
