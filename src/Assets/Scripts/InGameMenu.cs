/*
 * Pause menu and sound toggle. Pausing sets timeScale to 0 and shows the panel; resuming restores
 * 1 and hides it. Awake wires the three buttons to these handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour
{

    public Button pauseButton;
    public Button resumeButton;
    public Button soundButton;
    public GameObject gamePausedScreen;
    public Sprite[] soundButtonSprites;

    /// <summary>
    /// Starts as on. Each click flips it, mutes or unmutes the theme, and swaps the icon.
    /// </summary>
    private bool soundOn = true;

    private void Start()
    {
        gamePausedScreen.SetActive(false);
    }

    public void OnResumeGameClick()
    {
        Time.timeScale = 1f;
        gamePausedScreen.SetActive(false);
    }

    public void OnPauseButtonOnClick()
    {
        Time.timeScale = 0f;
        gamePausedScreen.SetActive(true);
    }
    public void OnSoundButtonOnClick()
    {
        if (soundOn == true)
        {
            ThemeSong.ThemeSongMute(true);
            soundOn = false;
            // Sprite 1 is the muted icon and sprite 0 the unmuted one, so the array needs two
            // entries.
            soundButton.image.sprite = soundButtonSprites[1];
        }
        else
        {
            ThemeSong.ThemeSongMute(false);
            soundOn = true;
            soundButton.image.sprite = soundButtonSprites[0];
        }

    }
    private void Awake()
    {
        pauseButton.onClick.AddListener(() => OnPauseButtonOnClick());
        resumeButton.onClick.AddListener(() => OnResumeGameClick());
        soundButton.onClick.AddListener(() => OnSoundButtonOnClick());
    }

}
