// The host example's scenes: StartScreen, CharacterScreen and mainScene built from the game's own components,
// with the objects, names and wiring a Unity scene would hold. Sprites are blank placeholders with a name.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder creates fresh objects every time its scene loads; Stats, EnemyType and the enemy
/// prefab persist between loads because they sit in static fields.
/// </summary>
public static class Scenes
{
    public static PlayerStats Stats;
    public static EnemyType EnemyType;
    private static GameObject enemyPrefab;

    /// <summary>
    /// Starts a new run: the shared assets are recreated and the prefab cleared so nothing from an
    /// earlier run carries over, then the three builders are registered under the names LoadScene
    /// takes, and StartScreen is loaded and given one frame.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Stats = ScriptableObject.CreateInstance<PlayerStats>();
        EnemyType = ScriptableObject.CreateInstance<EnemyType>();
        enemyPrefab = null;
        Engine.Scenes["StartScreen"] = StartScreen;
        Engine.Scenes["CharacterScreen"] = CharacterScreen;
        Engine.Scenes["mainScene"] = MainScene;
        SceneManager.LoadScene("StartScreen");
        Engine.Frame();
    }

    /// <summary>
    /// The position is set after SetParent, so x and y are offsets from the parent; with no parent
    /// they are world coordinates.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Every component gets its own new object named after it, which is what lets "click NAME" and
    /// "show" address it.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component => Make(name, parent).AddComponent<T>();

    private static TMP_Text Text(string name, string text, Transform parent = null)
    {
        var component = Add<TMP_Text>(name, parent);
        component.text = text;
        return component;
    }

    /// <summary>
    /// Seven sprites named NAME0 to NAME6, e.g. Health0 to Health6; Show prints the current one's
    /// name.
    /// </summary>
    private static Sprite[] Sprites(string name) => Enumerable.Range(0, 7).Select(i => new Sprite(name + i)).ToArray();

    private static void StartScreen()
    {
        // The start button is the object named Start, so the command "click Start" reaches
        // StartScreen's button.
        Add<StartScreen>("StartScreen").startButton = Add<Button>("Start");
        var themeSong = Make("ThemeSong");
        themeSong.AddComponent<AudioSource>();
        themeSong.AddComponent<ThemeSong>();
    }

    private static void CharacterScreen()
    {
        var screen = Add<CharacterScreen>("CharacterScreen");
        screen.SkillPoint = Text("SkillPoint", "");
        // One package per element in Fire, Nature, Water order; each button is named after its
        // element, with texts FireName and FireValue and so on.
        screen.packages = new[] { "Fire", "Nature", "Water" }.Select(element => new ButtonPackage
        {
            button = Add<Button>(element),
            textName = Text(element + "Name", element),
            textValue = Text(element + "Value", "")
        }).ToList();
        screen.skipButton = Add<Button>("Skip");
        screen.stats = Stats;
    }

    private static void MainScene()
    {
        // The game over screen is built before the player because both Player.GameOverScreen and
        // GameOver hold it.
        var gameOverScreen = Make("GameOverScreen");
        var gameOver = gameOverScreen.AddComponent<GameOver>();
        gameOver.gameOverButton = Add<Button>("Restart", gameOverScreen.transform);
        gameOver.playerStats = Stats;
        gameOver.enemyType = EnemyType;

        var playerObject = Make("Player");
        playerObject.tag = "Player";
        var player = playerObject.AddComponent<Player>();
        player.stats = Stats;
        player.healthImage = Add<Image>("Health");
        player.healthSprites = Sprites("Health");
        player.GameOverScreen = gameOverScreen;
        playerObject.AddComponent<PlayerMovement>().stats = Stats;
        playerObject.AddComponent<Rigidbody2D>();
        playerObject.AddComponent<SpriteRenderer>();
        playerObject.AddComponent<Animator>();
        playerObject.AddComponent<Collider2D>();
        var rotationCenter = Make("RotationCenter", playerObject.transform);
        // Orbs start about 1.5 units from the player and 120 degrees apart: Fire at (0, 1.5),
        // Nature at (1.3, -0.75), Water at (-1.3, -0.75), since 1.3 squared plus 0.75 squared is
        // 2.2525, close to 1.5 squared.
        var fire = Orb<FireDamage>("Fire", playerObject, 0, 1.5f);
        var nature = Orb<NatureDamage>("Nature", playerObject, 1.3f, -0.75f);
        var water = Orb<WaterDamage>("Water", playerObject, -1.3f, -0.75f);
        // Only the nature orb is given the player.
        nature.player = player;
        // Created under the player and switched off, so it starts hidden.
        player.restoreHealthAnimation = Make("RestoreHealth", playerObject.transform);
        player.restoreHealthAnimation.SetActive(false);

        var cameraFollow = Add<CameraFollow>("Camera");
        // The camera sits at z = -10 and is given the player's transform to follow.
        cameraFollow.transform.position = new Vector3(0, 0, -10);
        cameraFollow.target = playerObject.transform;

        var spawnPoint = Add<SpawnPoint>("SpawnPoint");
        spawnPoint.enemyType = EnemyType;
        // The prefab is built on the first mainScene load and reused on later loads in the same
        // run, since only Start clears it.
        spawnPoint.enemyPrefab = enemyPrefab = enemyPrefab ?? EnemyPrefab();

        var roundManager = Add<RoundManager>("RoundManager");
        roundManager.textValue = Text("Round", "");
        roundManager.enemyType = EnemyType;
        roundManager.playerStats = Stats;

        // One panel holds every upgrade button, progress image, Continue and StatPoint, and both
        // PlayerLevel and SkillUpgrade are given it.
        var panel = Make("SkillUpgradePanel");
        var playerLevel = Add<PlayerLevel>("PlayerLevel");
        playerLevel.slider = Add<Slider>("XP");
        playerLevel.levelCount = Text("Level", "");
        playerLevel.skillUpgradePanel = panel;
        playerLevel.playerStats = Stats;
        playerLevel.player = player;

        var skillUpgrade = Add<SkillUpgrade>("SkillUpgrade");
        // Each skill fills SkillUpgrade fields by name: fire gives fireButton (object
        // FireUpgrade), fireEvolveButton (FireEvolve), fireProgressImage (FireProgress) and
        // fireSprites (Fire0 to Fire6); orbArea gives orbAreaButton (OrbArea),
        // orbAreaProgressImage and orbAreaSprites but no evolve button.
        foreach (var skill in new[] { "fire", "nature", "water", "orbArea", "orbSpeed", "playerSpeed", "dropChance" })
        {
            // Capitalises only the first letter: orbArea becomes OrbArea.
            string name = char.ToUpper(skill[0]) + skill.Substring(1);
            bool element = skill == "fire" || skill == "nature" || skill == "water";
            // Fill finds the field with GetField, so a built name that SkillUpgrade has no public
            // field for makes GetField return null and SetValue throw NullReferenceException.
            Fill(skillUpgrade, skill + "Button", Add<Button>(element ? name + "Upgrade" : name, panel.transform));
            if (element)
            {
                Fill(skillUpgrade, skill + "EvolveButton", Add<Button>(name + "Evolve", panel.transform));
            }
            Fill(skillUpgrade, skill + "ProgressImage", Add<Image>(name + "Progress", panel.transform));
            Fill(skillUpgrade, skill + "Sprites", Sprites(name));
        }
        skillUpgrade.continueButton = Add<Button>("Continue", panel.transform);
        skillUpgrade.statPointText = Text("StatPoint", "", panel.transform);
        skillUpgrade.player = player;
        skillUpgrade.playerStats = Stats;
        skillUpgrade.fireOrb = fire;
        skillUpgrade.natureOrb = nature;
        skillUpgrade.waterOrb = water;
        skillUpgrade.skillUpgradePanel = panel;
        skillUpgrade.rotationCenterTransform = rotationCenter.transform;

        var menu = Add<InGameMenu>("InGameMenu");
        menu.pauseButton = Add<Button>("Pause");
        menu.soundButton = Add<Button>("Sound");
        // Index 0 is SoundOn, the sprite the sound button shows when the scene loads.
        menu.soundButtonSprites = new[] { new Sprite("SoundOn"), new Sprite("SoundOff") };
        menu.soundButton.gameObject.AddComponent<Image>().sprite = menu.soundButtonSprites[0];
        menu.gamePausedScreen = Make("GamePaused");
        // Resume is a child of GamePaused.
        menu.resumeButton = Add<Button>("Resume", menu.gamePausedScreen.transform);
    }

    // What the inspector fills by field name.
    private static void Fill(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>
    /// Builds an orb as a child at the given offset from the player, with its own animator, a
    /// RotateAroundCharacter aimed at the player, and a trigger collider of radius 1 that
    /// Collider2D scales by localScale.x.
    /// </summary>
    private static T Orb<T>(string name, GameObject player, float x, float y) where T : ElementDamage
    {
        var go = Make(name, player.transform, x, y);
        var orb = go.AddComponent<T>();
        orb.stats = Stats;
        orb.animator = go.AddComponent<Animator>();
        go.AddComponent<RotateAroundCharacter>().character = player.transform;
        var collider = go.AddComponent<Collider2D>();
        collider.radius = 1;
        collider.isTrigger = true;
        return orb;
    }

    /// <summary>
    /// Meat is made first so the enemy can hold it as its drop item; both go through
    /// Engine.MakePrefab, and the two evolve effects are children of the enemy that start switched
    /// off.
    /// </summary>
    private static GameObject EnemyPrefab()
    {
        var meat = Make("Meat");
        meat.tag = "Meat";
        meat.AddComponent<SpriteRenderer>();
        meat.AddComponent<Collider2D>().isTrigger = true;
        Engine.MakePrefab(meat);

        var go = Make("Enemy");
        go.tag = "Enemy";
        var enemy = go.AddComponent<Enemy>();
        var movement = go.AddComponent<EnemyMovement>();
        go.AddComponent<RandomEnemyModifier>();
        go.AddComponent<Rigidbody2D>();
        movement.spriteRenderer = go.AddComponent<SpriteRenderer>();
        enemy.animator = go.AddComponent<Animator>();
        go.AddComponent<Collider2D>();
        enemy.playerStats = Stats;
        // Enemy and its movement share the one EnemyType that SpawnPoint, RoundManager and
        // GameOver also hold.
        enemy.enemyType = movement.enemyType = EnemyType;
        enemy.dropItem = meat;
        enemy.fireEvolveAnimation = Make("FireEvolve", go.transform);
        enemy.waterEvolveAnimation = Make("WaterEvolve", go.transform);
        enemy.fireEvolveAnimation.SetActive(false);
        enemy.waterEvolveAnimation.SetActive(false);
        Engine.MakePrefab(go);
        return go;
    }
}
