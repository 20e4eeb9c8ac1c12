/*
 * Runs a point-buy screen where the player spends ten points across fire, nature and water damage,
 * one point per button click. The skip button, which loads the main scene, unlocks only once every
 * point is spent. Awake builds the button-to-handler map, and OnEnable and OnDisable attach and
 * detach it. Start fills the labels and locks the skip button.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CharacterScreen : MonoBehaviour
{
    public TMP_Text SkillPoint;
    public List<ButtonPackage> packages;
    public Button skipButton;
    public PlayerStats stats;

    /// <summary>
    /// Holds the exact delegate instances, so OnDisable removes the same listeners that OnEnable
    /// added.
    /// </summary>
    private Dictionary<Button, UnityEngine.Events.UnityAction> buttonActions;
    private int skillPoint = 10;

    private void Start()
    {
        UpdateTexts();
        ButtonEnable(skipButton, false);
    }

    private void Awake()
    {
        InitializeButtonActions();
        skipButton.onClick.AddListener(skipButton_OnClick);
    }

    private void UpdateTexts()
    {
        SkillPoint.text = skillPoint.ToString();

        // Package order is fixed: index 0 is fire, 1 is nature and 2 is water, so the list needs
        // at least three entries.
        packages[0].textValue.text = stats.fireDamage.Value.ToString();
        packages[1].textValue.text = stats.natureDamage.Value.ToString();
        packages[2].textValue.text = stats.waterDamage.Value.ToString();
    }

    private void InitializeButtonActions()
    {
        buttonActions = new Dictionary<Button, UnityEngine.Events.UnityAction>
        {
            { packages[0].button, () => Button_OnClick(stats.fireDamage, packages[0].button) },
            { packages[1].button, () => Button_OnClick(stats.natureDamage, packages[1].button) },
            { packages[2].button, () => Button_OnClick(stats.waterDamage, packages[2].button) }
        };
    }

    private void OnEnable()
    {
        foreach (var entry in buttonActions)
        {
            entry.Key.onClick.AddListener(entry.Value);
        }
    }

    private void OnDisable()
    {
        foreach (var entry in buttonActions)
        {
            entry.Key.onClick.RemoveListener(entry.Value);
        }
    }

    private void ButtonEnable(Button button, bool enabled)
    {
        button.interactable = enabled;
    }

    private void Button_OnClick(Stat stat, Button button)
    {
        // The guard stops a click from pushing the count below zero, and the second check then
        // locks every stat button and unlocks skip. Example: the tenth click takes the points from
        // 1 to 0, so the buttons lock right after that stat gains its point.
        if (skillPoint != 0)
        {
            stat.Value++;
            skillPoint--;
        }

        if (skillPoint == 0)
        {
            foreach (var package in packages)
            {
                ButtonEnable(package.button, false);
            }
            ButtonEnable(skipButton, true);
        }

        UpdateTexts();
    }

    public void skipButton_OnClick()
    {
        SceneManager.LoadScene("mainScene");
    }
}
