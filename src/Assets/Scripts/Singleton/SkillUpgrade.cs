/*
 * Runs the skill-upgrade panel, where each button click spends one stat point from playerStats and
 * raises one upgrade whose progress is stored in GameManager.Instance. Awake wires the button
 * listeners, Start finds the rotation center and calls UpdateAll to reapply stored sizes, orb
 * distance, progress sprites and evolve animations to the scene, and Update then mirrors the point
 * count and GameManager's button flags onto the buttons every frame. Element upgrades scale the
 * matching child orb, and UpdateImage advances a per-upgrade progress count that locks the upgrade
 * at 6 and, for elements, unlocks its evolve button. Continue hides the panel and sets time scale
 * back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillUpgrade : MonoBehaviour
{
    /// <summary>
    /// Each progress sprite array is indexed by its GameManager count, which UpdateImage raises up
    /// to 6, so every array here needs at least seven entries.
    /// </summary>
    public Sprite[] fireSprites;
    public Button fireButton;
    public Button fireEvolveButton;
    public Image fireProgressImage;

    public Sprite[] natureSprites;
    public Button natureButton;
    public Button natureEvolveButton;
    public Image natureProgressImage;

    public Sprite[] waterSprites;
    public Button waterButton;
    public Button waterEvolveButton;
    public Image waterProgressImage;

    public Sprite[] orbAreaSprites;
    public Button orbAreaButton;
    public Image orbAreaProgressImage;

    public Sprite[] orbSpeedSprites;
    public Button orbSpeedButton;
    public Image orbSpeedProgressImage;

    public Sprite[] playerSpeedSprites;
    public Button playerSpeedButton;
    public Image playerSpeedProgressImage;

    public Sprite[] dropChanceSprites;
    public Button dropChanceButton;
    public Image dropChanceProgressImage;

    public Button continueButton;
    public static bool continueButtonEnabled = true;

    public TMP_Text statPointText;
    /// <summary>
    /// Distance each orb area purchase pushes every orb outward from the rotation center, and also
    /// the amount added to GameManager.Instance.orbArea per click.
    /// </summary>
    public float orbAreaValue = 0.01f;

    /// <summary>
    /// Scratch field set by CalculateOrbSize and CalculateOrbArea before each use; nothing reads a
    /// value left over from an earlier call.
    /// </summary>
    private Transform elementTransform;

    public Player player;

    public PlayerStats playerStats;

    private void Start()
    {
        // Replaces whatever was assigned to the public rotationCenterTransform with the player's
        // direct child named RotationCenter; this must happen before UpdateAll, whose
        // CalculateOrbArea calls read it.
        rotationCenterTransform = player.transform.Find("RotationCenter");
        UpdateAll();
    }

    private void Awake()
    {
        // Add listeners for each button's OnClick event
        fireButton.onClick.AddListener(() => OnFireButtonClick());
        natureButton.onClick.AddListener(() => OnNatureButtonClick());
        waterButton.onClick.AddListener(() => OnWaterButtonClick());
        orbAreaButton.onClick.AddListener(() => OnOrbAreaButtonClick());
        orbSpeedButton.onClick.AddListener(() => OnOrbSpeedButtonClick());
        continueButton.onClick.AddListener(() => OnContinueButtonClick());
        fireEvolveButton.onClick.AddListener(() => OnFireEvolveClick());
        natureEvolveButton.onClick.AddListener(() => OnNatureEvolveClick());
        waterEvolveButton.onClick.AddListener(() => OnWaterEvolveClick());
        playerSpeedButton.onClick.AddListener(() => OnPlayerSpeedButtonClick());
        dropChanceButton.onClick.AddListener(() => OnDropChanceButtonClick());
    }
    private void Update()
    {
        // Runs every frame, so the shown point count and all button states are refreshed from
        // playerStats and GameManager whichever handler changed them.
        statPointText.text = playerStats.statPoint.Value.ToString();

        // With no points left every button, evolve buttons included, is locked, so the panel
        // offers no way to spend a point it does not have.
        if (playerStats.statPoint.Value == 0)
        {
            fireButton.interactable = false;
            fireEvolveButton.interactable = false;
            natureButton.interactable = false;
            natureEvolveButton.interactable = false;
            waterButton.interactable = false;
            waterEvolveButton.interactable = false;
            orbAreaButton.interactable = false;
            orbSpeedButton.interactable = false;
            playerSpeedButton.interactable = false;
            dropChanceButton.interactable = false;
        }
        else
        {
            // Otherwise each button follows its stored GameManager flag, which on the next frame
            // overrides any interactable value set directly elsewhere.
            ButtonInteractable(fireButton, GameManager.Instance.fireButtonEnabled);
            ButtonInteractable(fireEvolveButton, GameManager.Instance.fireEvolveButtonEnabled);
            ButtonInteractable(natureButton, GameManager.Instance.natureButtonEnabled);
            ButtonInteractable(natureEvolveButton, GameManager.Instance.natureEvolveButtonEnabled);
            ButtonInteractable(waterButton, GameManager.Instance.waterButtonEnabled);
            ButtonInteractable(waterEvolveButton, GameManager.Instance.waterEvolveButtonEnabled);
            ButtonInteractable(orbAreaButton, GameManager.Instance.orbAreaButtonEnabled);
            ButtonInteractable(orbSpeedButton, GameManager.Instance.orbSpeedButtonEnabled);
            ButtonInteractable(playerSpeedButton, GameManager.Instance.playerSpeedButtonEnabled);
            ButtonInteractable(dropChanceButton, GameManager.Instance.dropChanceButtonEnabled);
        }
    }

    private void ButtonInteractable(Button button, bool interactable)
    {
        button.interactable = interactable;
    }

    private void OnFireButtonClick()
    {
        // Every purchase handler spends the point first, then applies its effect and advances its
        // progress sprite.
        playerStats.statPoint.Value -= 1;
        UpdateOrbSize("Fire");
        UpdateImage(fireProgressImage, fireSprites, "Fire");
    }

    /// <summary>
    /// Used by the fire evolve handler and by UpdateAll for its animator and Evolve call.
    /// </summary>
    public FireDamage fireOrb;
    private void OnFireEvolveClick()
    {
        // Evolving sets the stored evolve flag, switches the animator state, calls the orb's
        // Evolve and then clears the evolve button flag so Update keeps the button locked; the
        // stored flag is what lets UpdateAll show the evolved animation again on a later Start.
        playerStats.statPoint.Value -= 1;
        GameManager.Instance.fireEvolve = true;
        fireOrb.animator.SetBool("FireEvolve", true);
        fireOrb.Evolve();
        GameManager.Instance.fireEvolveButtonEnabled = false;
    }

    private void OnNatureButtonClick()
    {
        playerStats.statPoint.Value -= 1;
        UpdateOrbSize("Nature");
        UpdateImage(natureProgressImage, natureSprites, "Nature");
    }

    public NatureDamage natureOrb;

    private void OnNatureEvolveClick()
    {
        playerStats.statPoint.Value -= 1;
        GameManager.Instance.natureEvolve = true;
        natureOrb.animator.SetBool("NatureEvolve", true);
        natureOrb.Evolve();
        GameManager.Instance.natureEvolveButtonEnabled = false;
    }

    private void OnWaterButtonClick()
    {
        playerStats.statPoint.Value -= 1;
        UpdateOrbSize("Water");
        UpdateImage(waterProgressImage, waterSprites, "Water");
    }

    public WaterDamage waterOrb;
    private void OnWaterEvolveClick()
    {
        playerStats.statPoint.Value -= 1;
        GameManager.Instance.waterEvolve = true;
        waterOrb.animator.SetBool("WaterEvolve", true);
        waterOrb.Evolve();
        GameManager.Instance.waterEvolveButtonEnabled = false;
    }

    private void OnOrbAreaButtonClick()
    {
        playerStats.statPoint.Value -= 1;
        UpdateOrbArea();
        UpdateImage(orbAreaProgressImage, orbAreaSprites, "OrbArea");
    }

    private void OnOrbSpeedButtonClick()
    {
        playerStats.statPoint.Value -= 1;
        UpdateOrbSpeed();
        UpdateImage(orbSpeedProgressImage, orbSpeedSprites, "OrbSpeed");
    }

    private void OnPlayerSpeedButtonClick()
    {
        playerStats.statPoint.Value -= 1;
        UpdatePlayerSpeed();
        UpdateImage(playerSpeedProgressImage, playerSpeedSprites, "PlayerSpeed");
    }

    private void OnDropChanceButtonClick()
    {
        playerStats.statPoint.Value -= 1;
        UpdateDropChance();
        UpdateImage(dropChanceProgressImage, dropChanceSprites, "DropChance");
    }

    private void UpdatePlayerSpeed()
    {
        // Adds 0.3 to the speed stat per purchase, so six purchases add 1.8 in total.
        playerStats.speed.Value += .3f;
    }
    private void UpdateDropChance()
    {
        // Raises the static drop chance on DropItem by 1 per purchase.
        DropItem.dropChance += 1;
    }

    public GameObject skillUpgradePanel;

    private void OnContinueButtonClick()
    {
        // Hides the panel and restores normal time scale so the game runs again; stat points are
        // left as they are.
        skillUpgradePanel.SetActive(false);
        Time.timeScale = 1;
    }

    private void UpdateOrbSize(string element)
    {
        // Each element grows its stored circle size by 0.15 and reapplies it, e.g. a stored size
        // of 1.0 becomes 1.15 after one click and 1.9 after six; an unrecognised element name
        // changes nothing.
        if (element == "Fire")
        {
            GameManager.Instance.fireCircleSize += 0.15f;
            CalculateOrbSize(element, GameManager.Instance.fireCircleSize);
        }
        else if (element == "Nature")
        {
            GameManager.Instance.natureCircleSize += 0.15f;
            CalculateOrbSize(element, GameManager.Instance.natureCircleSize);
        }
        else if (element == "Water")
        {
            GameManager.Instance.waterCircleSize += 0.15f;
            CalculateOrbSize(element, GameManager.Instance.waterCircleSize);
        }
    }

    private void CalculateOrbSize(string element, float circleSize)
    {
        // Transform.Find with a plain name searches only the player's direct children, so the orb
        // must be a child named Fire, Nature or Water; if none is found, nothing changes.
        elementTransform = player.transform.Find(element);
        if (elementTransform != null)
        {
            // One value sets both the uniform scale and the box collider size; the collider is
            // optional.
            elementTransform.localScale = new Vector3(circleSize, circleSize, circleSize);

            BoxCollider collider = elementTransform.GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.size = new Vector3(circleSize, circleSize, circleSize);
            }
        }
    }

    private void UpdateOrbArea()
    {
        // The running total is stored so UpdateAll can reapply it later, while each orb is moved
        // now by this single step only.
        GameManager.Instance.orbArea += orbAreaValue;
        CalculateOrbArea("Fire", orbAreaValue);
        CalculateOrbArea("Nature", orbAreaValue);
        CalculateOrbArea("Water", orbAreaValue);
    }

    public Transform rotationCenterTransform;
    private void CalculateOrbArea(string element, float value)
    {
        elementTransform = player.transform.Find(element);
        // Direction from the rotation center to the orb, normalized so the orb moves exactly value
        // units outward along its current radius; unlike CalculateOrbSize this requires the child
        // to exist, and an orb sitting on the center gets a zero direction and stays put.
        Vector3 dirVector = (elementTransform.position - rotationCenterTransform.position).normalized;
        elementTransform.position += dirVector * value;
    }

    private void UpdateAll()
    {
        // Update the orbs
        CalculateOrbSize("Fire", GameManager.Instance.fireCircleSize);
        CalculateOrbSize("Nature", GameManager.Instance.natureCircleSize);
        CalculateOrbSize("Water", GameManager.Instance.waterCircleSize);

        // Each orb is pushed outward by the whole stored orbArea from where the scene placed it,
        // e.g. three purchases at 0.01 have added 0.03 to that total, and the orb is moved by the
        // full total in one step.
        CalculateOrbArea("Fire", GameManager.Instance.orbArea);
        CalculateOrbArea("Nature", GameManager.Instance.orbArea);
        CalculateOrbArea("Water", GameManager.Instance.orbArea);

        // Update the buttons
        ButtonInteractable(fireButton, GameManager.Instance.fireButtonEnabled);
        ButtonInteractable(natureButton, GameManager.Instance.natureButtonEnabled);
        ButtonInteractable(waterButton, GameManager.Instance.waterButtonEnabled);
        ButtonInteractable(orbAreaButton, GameManager.Instance.orbAreaButtonEnabled);
        ButtonInteractable(orbSpeedButton, GameManager.Instance.orbSpeedButtonEnabled);
        ButtonInteractable(fireEvolveButton, GameManager.Instance.fireEvolveButtonEnabled);
        ButtonInteractable(natureEvolveButton, GameManager.Instance.natureEvolveButtonEnabled);
        ButtonInteractable(waterEvolveButton, GameManager.Instance.waterEvolveButtonEnabled);

        // Update the progress bars
        UpdateImageUI(fireProgressImage, fireSprites, GameManager.Instance.fireImageCount);
        UpdateImageUI(natureProgressImage, natureSprites, GameManager.Instance.natureImageCount);
        UpdateImageUI(waterProgressImage, waterSprites, GameManager.Instance.waterImageCount);
        UpdateImageUI(orbAreaProgressImage, orbAreaSprites, GameManager.Instance.orbAreaImageCount);
        UpdateImageUI(orbSpeedProgressImage, orbSpeedSprites, GameManager.Instance.orbSpeedImageCount);
        UpdateImageUI(playerSpeedProgressImage, playerSpeedSprites, GameManager.Instance.playerSpeedImageCount);
        UpdateImageUI(dropChanceProgressImage, dropChanceSprites, GameManager.Instance.dropChanceImageCount);

        // Checks if evolved
        fireOrb.animator.SetBool("FireEvolve", GameManager.Instance.fireEvolve);
        natureOrb.animator.SetBool("NatureEvolve", GameManager.Instance.natureEvolve);
        waterOrb.animator.SetBool("WaterEvolve", GameManager.Instance.waterEvolve);
    }
    private void UpdateOrbSpeed()
    {
        // Orb rotation speed is a static on RotateAroundCharacter, raised by 50 per purchase.
        RotateAroundCharacter.rotationSpeed += 50f;
    }

    private void UpdateImageUI(Image progressImage, Sprite[] progressSprite, int value)
    {
        // The stored count is used directly as the index, so it must lie within the sprite array.
        progressImage.sprite = progressSprite[value];
    }

    private void UpdateImage(Image progressImage, Sprite[] progressSprite, string element)
    {
        // Each branch raises its GameManager count and shows the sprite at that index; reaching 6
        // clears the upgrade's button flag and, for the three elements, sets the evolve flag, e.g.
        // fire at count 5 becomes 6 on one click, locks the fire button, unlocks fire evolve and
        // shows fireSprites[6].
        if (element == "Fire")
        {
            GameManager.Instance.fireImageCount++;
            if (GameManager.Instance.fireImageCount == 6)
            {
                GameManager.Instance.fireButtonEnabled = false;
                ButtonInteractable(fireButton, GameManager.Instance.fireButtonEnabled);

                GameManager.Instance.fireEvolveButtonEnabled = true;
                // Set directly as well as through the flag, which Update applies again on later
                // frames.
                fireEvolveButton.interactable = true;
            }
            progressImage.sprite = progressSprite[GameManager.Instance.fireImageCount];
        }
        else if (element == "Nature")
        {
            GameManager.Instance.natureImageCount++;
            if (GameManager.Instance.natureImageCount == 6)
            {
                GameManager.Instance.natureButtonEnabled = false;
                ButtonInteractable(natureButton, GameManager.Instance.natureButtonEnabled);

                GameManager.Instance.natureEvolveButtonEnabled = true;
                natureEvolveButton.interactable = true;
            }
            progressImage.sprite = progressSprite[GameManager.Instance.natureImageCount];
        }
        else if (element == "Water")
        {
            GameManager.Instance.waterImageCount++;
            if (GameManager.Instance.waterImageCount == 6)
            {
                GameManager.Instance.waterButtonEnabled = false;
                ButtonInteractable(waterButton, GameManager.Instance.waterButtonEnabled);

                GameManager.Instance.waterEvolveButtonEnabled = true;
                waterEvolveButton.interactable = true;
            }
            progressImage.sprite = progressSprite[GameManager.Instance.waterImageCount];
        }
        else if (element == "OrbArea")
        {
            // The four non-element upgrades only lock at 6; they have no evolve step.
            GameManager.Instance.orbAreaImageCount++;
            if (GameManager.Instance.orbAreaImageCount == 6)
            {
                GameManager.Instance.orbAreaButtonEnabled = false;
                ButtonInteractable(orbAreaButton, GameManager.Instance.orbAreaButtonEnabled);
            }
            progressImage.sprite = progressSprite[GameManager.Instance.orbAreaImageCount];
        }
        else if (element == "OrbSpeed")
        {
            GameManager.Instance.orbSpeedImageCount++;
            if (GameManager.Instance.orbSpeedImageCount == 6)
            {
                GameManager.Instance.orbSpeedButtonEnabled = false;
                ButtonInteractable(orbSpeedButton, GameManager.Instance.orbSpeedButtonEnabled);
            }
            progressImage.sprite = progressSprite[GameManager.Instance.orbSpeedImageCount];
        }
        else if (element == "PlayerSpeed")
        {
            GameManager.Instance.playerSpeedImageCount++;
            if (GameManager.Instance.playerSpeedImageCount == 6)
            {
                GameManager.Instance.playerSpeedButtonEnabled = false;
                ButtonInteractable(playerSpeedButton, GameManager.Instance.playerSpeedButtonEnabled);
            }
            progressImage.sprite = progressSprite[GameManager.Instance.playerSpeedImageCount];
        }
        else if (element == "DropChance")
        {
            GameManager.Instance.dropChanceImageCount++;
            if (GameManager.Instance.dropChanceImageCount == 6)
            {
                GameManager.Instance.dropChanceButtonEnabled = false;
                ButtonInteractable(dropChanceButton, GameManager.Instance.dropChanceButtonEnabled);
            }
            progressImage.sprite = progressSprite[GameManager.Instance.dropChanceImageCount];
        }
    }
}
