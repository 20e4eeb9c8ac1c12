/*
 * Experience bar. XP adds up until it reaches the threshold; then LevelUp refills health, grants a
 * level and a stat point, raises the threshold by 20, pauses time and opens the upgrade panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevel : MonoBehaviour
{
    public Slider slider;
    public TMP_Text levelCount;
    public GameObject skillUpgradePanel;
    public PlayerStats playerStats;
    public Player player;

    private void Start()
    {
        skillUpgradePanel.SetActive(false);
        UpdateUI();
    }

    public void GainXP(int amount)
    {
        playerStats.currentXP += amount;

        if (playerStats.currentXP >= playerStats.xpToNextLevel)
        {
            LevelUp();
        }

        UpdateUI();
    }

    void LevelUp()
    {
        player.ResetHealth();
        playerStats.currentLevel.Value++;
        // XP beyond the threshold is dropped, not carried over.
        playerStats.currentXP = 0;
        playerStats.statPoint.Value++;
        playerStats.xpToNextLevel += 20;
        Time.timeScale = 0f;
        skillUpgradePanel.SetActive(true);
    }

    void UpdateUI()
    {
        // The 100 and the /100 cancel out, leaving XP over threshold: 30 of 60 gives 0.5.
        float progress = (100f * playerStats.currentXP / playerStats.xpToNextLevel) / 100;
        slider.value = progress;
        levelCount.text = playerStats.currentLevel.Value.ToString();
    }
}
