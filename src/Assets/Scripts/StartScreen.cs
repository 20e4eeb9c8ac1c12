/*
 * Loads the CharacterScreen scene when the start button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    public Button startButton;

    private void Awake()
    {
        // The listener is added in Awake, so it is in place before the first frame.
        startButton.onClick.AddListener(StartButton_OnClick);
    }

    public void StartButton_OnClick()
    {
        SceneManager.LoadScene("CharacterScreen");
    }
}
