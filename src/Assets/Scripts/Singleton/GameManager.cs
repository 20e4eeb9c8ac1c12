/*
 * Holds upgrade and menu state as public fields that other scripts read and change. Fire, nature
 * and water each have an image count, a circle size and button and evolve flags. Orb area, orb
 * speed, player speed and drop chance each have sprites, a value, a counter and a button flag, and
 * most also have a progress image. The class itself only sets its tag when it starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : Singleton<GameManager>
{
    // Fire
    public int fireImageCount;
    /// <summary>
    /// Starts at 0.5, the same default that nature and water use.
    /// </summary>
    public float fireCircleSize = 0.5f;
    public bool fireButtonEnabled = true;

    /// <summary>
    /// Evolve flags start false by default, unlike the button flags, which start true.
    /// </summary>
    public bool fireEvolveButtonEnabled;
    public bool fireEvolve;

    // Nature
    public int natureImageCount;
    public float natureCircleSize = 0.5f;
    public bool natureButtonEnabled = true;

    public bool natureEvolveButtonEnabled;
    public bool natureEvolve;

    // Water
    public int waterImageCount;
    public float waterCircleSize = 0.5f;
    public bool waterButtonEnabled = true;

    public bool waterEvolveButtonEnabled;
    public bool waterEvolve;

    // OrbArea
    public Sprite[] orbAreaSprites;
    public int orbAreaImageCount;
    public float orbAreaValue = 0.01f;
    public float orbArea = 0.2f;
    public bool orbAreaButtonEnabled = true;

    // OrbSpeed
    public Sprite[] orbSpeedSprites;
    public float orbSpeed;
    public int orbSpeedImageCount;
    public bool orbSpeedButtonEnabled = true;
    public Image orbSpeedProgressImage;

    // PlayerSpeed
    public Sprite[] playerSpeedSprites;
    public float playerSpeed;
    public int playerSpeedImageCount;
    public Image playerSpeedProgressImage;
    public bool playerSpeedButtonEnabled = true;

    // DropChance
    public Sprite[] dropChanceSprites;
    public float dropChanceSpeed;
    public int dropChanceImageCount;
    public Image dropChanceProgressImage;
    public bool dropChanceButtonEnabled = true;

    // ContinueButton
    public bool continueButtonEnabled = true;

    private void Start()
    {
        // Unity throws an exception if this tag is not defined in the project's tag list.
        tag = "DontDestroyOnLoad";
    }
}
