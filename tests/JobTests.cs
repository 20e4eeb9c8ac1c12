using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class JobTests
{
    [Fact]
    public void StartOpensTheCharacterScreen()
    {
        New();
        Assert.Equal("", Run("click Start"));
        Assert.Equal("CharacterScreen", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SpendingTheTenPointsShowsThemAndUnlocksSkip()
    {
        New();
        Run("click Start");
        Assert.Equal("Skip is off\n", Run("click Skip"));
        foreach (var element in new[] { "Fire", "Fire", "Fire", "Fire", "Nature", "Nature", "Nature", "Water", "Water", "Water" })
        {
            Run("click " + element);
        }
        string screen = Run("show");
        foreach (var line in new[] { "SkillPoint: 0", "FireValue: 5", "NatureValue: 4", "WaterValue: 4", "Fire: off", "Nature: off", "Water: off", "Skip: on" })
        {
            Assert.Contains(line + "\n", screen);
        }
        Assert.Equal("Fire is off\n", Run("click Fire"));
        Run("click Skip");
        Assert.Equal("mainScene", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { 5f, 4f, 4f }, new[] { Scenes.Stats.fireDamage.Value, Scenes.Stats.natureDamage.Value, Scenes.Stats.waterDamage.Value });
    }

    [Fact]
    public void TheAxesMoveThePlayerAtItsSpeedAndTheCameraFollows()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        Transform player = GameObject.Find("Player").transform, camera = GameObject.Find("Camera").transform;
        Run("axis 1 1");
        Run("wait 1");
        // 49 fixed steps at speed 6: the first one still had the axes at rest; a diagonal is no faster.
        Assert.Equal(6 * 0.98f, player.position.magnitude, 2);
        Assert.Equal(player.position.x, player.position.y, 4);
        var animator = player.GetComponent<Animator>();
        Assert.True(animator.GetBool("Moving"));
        Assert.Equal(6 * 0.7071f, animator.GetFloat("Horizontal"), 3);
        Assert.InRange(camera.position.x, 0.5f, player.position.x);
        Run("axis 0 0");
        Run("wait 0.1");
        Assert.False(animator.GetBool("Moving"));
    }
}

public class CombatTests
{
    private static bool[] Colors(Enemy enemy) => new[] { "red", "green", "blue" }.Select(enemy.animator.GetBool).ToArray();

    [Fact]
    public void WavesSpawnColouredEnemiesThatChaseThePlayer()
    {
        ToMainScene();
        Run("wait 1.02");
        Transform player = GameObject.Find("Player").transform;
        Enemy[] enemies = Object.FindObjectsOfType<Enemy>();
        Assert.Equal(10, enemies.Length);
        foreach (var enemy in enemies)
        {
            Assert.InRange(enemy.transform.position.x, -13, 15);
            Assert.InRange(enemy.transform.position.y, -10, 10);
            Assert.Single(Colors(enemy), true);
            float[] resists = { enemy.FireResist, enemy.NatureResist, enemy.WaterResist };
            Assert.Equal(1 + 13f, resists[System.Array.IndexOf(Colors(enemy), true)]);
            Assert.Equal(16f, resists.Sum());
        }
        float[] before = enemies.Select(e => (e.transform.position - player.position).magnitude).ToArray();
        Run("wait 2");
        for (int i = 0; i < enemies.Length; i++)
        {
            if (enemies[i] != null)
            {
                Assert.True((enemies[i].transform.position - player.position).magnitude < before[i]);
                Assert.Equal(enemies[i].transform.position.x >= player.position.x, enemies[i].GetComponent<SpriteRenderer>().flipX);
            }
        }
        RoundManager.roundCount = 2;
        while (Scenes.EnemyType.numberOfEnemies == 10)
        {
            Run("wait 0.02");
        }
        Assert.Equal(7.5f, Scenes.EnemyType.repeatRate);
        Assert.Equal(11, Object.FindObjectsOfType<Enemy>().Count(e => !Colors(e).Contains(true)));
        // The shorter rate holds at once: the next spawn comes 7.5 s later, not 8.
        GameObject.Find("Player").transform.position = new Vector3(1000, 0);
        Run("wait 7.6");
        Assert.Equal(12, Scenes.EnemyType.numberOfEnemies);
    }

    [Fact]
    public void AnOrbHitDamagesFlashesAndSlowsAndAKillGivesXPAndMeat()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        Transform fire = GameObject.Find("Fire").transform;
        Enemy enemy = Spawn(fire.position);
        Run("wait 0.02");
        Assert.Equal(Scenes.EnemyType.health - ElementalDamageCalculate.CalculateDamageGiven(11, enemy.FireResist), Health(enemy));
        Assert.Equal(0.5f, enemy.GetComponent<SpriteRenderer>().material.color.a);
        var movement = enemy.GetComponent<EnemyMovement>();
        Assert.Equal(0.5f, movement.currentMoveSpeed);
        Run("wait 0.5");
        Assert.Equal(3f, movement.currentMoveSpeed);

        Scenes.EnemyType.health = 1;
        DropItem.dropChance = 100;
        Enemy dying = Spawn(fire.position);
        Run("wait 0.02");
        Assert.True(dying.animator.GetBool("live"));
        Run("wait 0.3");
        Assert.True(dying == null);
        Assert.Contains("XP: 0.05\n", Run("show"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Meat"));
    }

    [Fact]
    public void AnEnemyTouchingThePlayerAttacksAndHurtsIt()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        Enemy enemy = Spawn(new Vector3(0.9f, 0));
        Run("wait 0.02");
        Assert.True(enemy.animator.GetBool("attack"));
        Assert.False(enemy.GetComponent<EnemyMovement>().IsMoving);
        Assert.Contains("Health: Health5\n", Run("show"));
        Spawn(new Vector3(-0.9f, 0));
        Run("wait 0.5");
        Assert.Contains("Health: Health5\n", Run("show"));

        Find<Player>("Player").CurrentHealth = 1;
        Run("wait 0.5");
        Spawn(new Vector3(0, 0.9f));
        Run("wait 0.02");
        Assert.Contains("Restart: on\n", Run("show"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void MeatRestoresFullHealth()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        var player = Find<Player>("Player");
        player.CurrentHealth = 2;
        GameObject meat = Object.Instantiate(Spawn(new Vector3(20, 0)).dropItem, new Vector3(0.5f, 0), Quaternion.identity);
        Run("wait 0.02");
        Assert.Equal(6, player.CurrentHealth);
        Assert.True(player.restoreHealthAnimation.activeSelf);
        Assert.True(meat == null);
        Run("wait 1");
        Assert.False(player.restoreHealthAnimation.activeSelf);
    }
}

public class RuleTests
{
    [Fact]
    public void DamageIsTheFormulaRoundedToTheNearest()
    {
        Assert.Equal(2, ElementalDamageCalculate.CalculateDamageGiven(5, 1));
        Assert.Equal(0, ElementalDamageCalculate.CalculateDamageGiven(1, 1));
    }

    [Fact]
    public void AnEnemyTakesTheElementOfTheWeightsItsDrawFalls()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        foreach (var (weights, color) in new[] { (new[] { 0f, 1f, 0f }, "green"), (new[] { 0f, 0f, 1f }, "blue"), (new[] { 1f, 0f, 0f }, "red") })
        {
            (EnemyModifyWeight.fireWeight, EnemyModifyWeight.natureWeight, EnemyModifyWeight.waterWeight) = (weights[0], weights[1], weights[2]);
            Enemy[] enemies = Enumerable.Range(0, 5).Select(i => Spawn(new Vector3(20 + 2 * i, 20))).ToArray();
            Run("wait 0.02");
            Assert.All(enemies, e => Assert.True(e.animator.GetBool(color)));
        }
    }

    [Fact]
    public void TheStrongestResistGainsWeightFireBeforeNatureBeforeWater()
    {
        ToMainScene();
        Enemy enemy = Spawn(new Vector3(20, 20));
        EnemyModifyWeight.ModifyWeight(enemy);
        enemy.NatureResist = enemy.WaterResist = 3;
        EnemyModifyWeight.ModifyWeight(enemy);
        enemy.WaterResist = 4;
        EnemyModifyWeight.ModifyWeight(enemy);
        Assert.Equal((1.01f, 1.01f, 1.01f), (EnemyModifyWeight.fireWeight, EnemyModifyWeight.natureWeight, EnemyModifyWeight.waterWeight));
    }
}

public class UpgradeTests
{
    private static float FromCenter(string orb) => (GameObject.Find(orb).transform.position - GameObject.Find("RotationCenter").transform.position).magnitude;

    private static void Click(string button, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Assert.Equal("", Run("click " + button));
        }
    }

    [Fact]
    public void TwoHundredXPLevelsUpAndOpensTheSkillPanel()
    {
        ToMainScene();
        var player = Find<Player>("Player");
        player.CurrentHealth = 3;
        Object.FindObjectOfType<PlayerLevel>().GainXP(200);
        Run("wait 0.02");
        string screen = Run("show");
        foreach (var line in new[] { "Level: 2", "StatPoint: 1", "XP: 0", "Continue: on" })
        {
            Assert.Contains(line + "\n", screen);
        }
        Assert.Equal(220, Scenes.Stats.xpToNextLevel);
        Assert.Equal(6, player.CurrentHealth);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void StatPointsBuyStepsThatComeBackNextRound()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        Object.FindObjectOfType<PlayerLevel>().GainXP(200);
        Run("wait 0.02");
        Scenes.Stats.statPoint.Value = 11;
        Run("wait 0.02");
        float area = FromCenter("Nature");
        Click("FireUpgrade");
        Assert.Equal(0.65f, GameObject.Find("Fire").transform.localScale.x, 4);
        Click("OrbArea");
        Assert.Equal(area + 0.01f, FromCenter("Nature"), 4);
        Click("OrbSpeed");
        Assert.Equal(200, RotateAroundCharacter.rotationSpeed);
        Click("PlayerSpeed");
        Assert.Equal(6.3f, Scenes.Stats.speed.Value, 4);
        Click("DropChance");
        Assert.Equal(6, DropItem.dropChance);
        string screen = Run("show");
        foreach (var line in new[] { "FireProgress: Fire1", "OrbAreaProgress: OrbArea1", "OrbSpeedProgress: OrbSpeed1", "PlayerSpeedProgress: PlayerSpeed1", "DropChanceProgress: DropChance1", "FireEvolve: off" })
        {
            Assert.Contains(line + "\n", screen);
        }
        Click("FireUpgrade", 5);
        Assert.Contains("FireUpgrade: off\nFireEvolve: on\n", Run("show"));
        Click("FireEvolve");
        foreach (var button in new[] { "FireUpgrade", "FireEvolve", "NatureUpgrade", "NatureEvolve", "WaterUpgrade", "WaterEvolve", "OrbArea", "OrbSpeed", "PlayerSpeed", "DropChance" })
        {
            Assert.Equal(button + " is off\n", Run("click " + button));
        }
        Click("Continue");
        Assert.Null(GameObject.Find("SkillUpgradePanel"));
        Assert.Equal(1, Time.timeScale);

        float fireArea = FromCenter("Fire");
        Object.FindObjectOfType<RoundManager>().EndRound();
        Click("Water", 10);
        Click("Skip");
        Assert.Equal(1.4f, GameObject.Find("Fire").transform.localScale.x, 4);
        Assert.Equal(fireArea, FromCenter("Fire"), 4);
        Object.FindObjectOfType<PlayerLevel>().GainXP(220);
        Run("wait 0.02");
        screen = Run("show");
        foreach (var line in new[] { "FireUpgrade: off", "FireEvolve: off", "FireProgress: Fire6", "NatureUpgrade: on", "OrbAreaProgress: OrbArea1" })
        {
            Assert.Contains(line + "\n", screen);
        }
        Assert.True(Find<Animator>("Fire").GetBool("FireEvolve"));
    }

    [Fact]
    public void EvolvedOrbsBurnSlowAndHeal()
    {
        ToMainScene();
        Scenes.EnemyType.numberOfEnemies = 0;
        Scenes.EnemyType.health = 100;
        var player = Find<Player>("Player");
        Object.FindObjectOfType<PlayerLevel>().GainXP(200);
        Run("wait 0.02");
        Scenes.Stats.statPoint.Value = 21;
        Run("wait 0.02");
        Click("NatureUpgrade", 6);
        player.CurrentHealth = 4;
        Click("NatureEvolve");
        Assert.Equal(5, player.CurrentHealth);
        Click("FireUpgrade", 6);
        Click("FireEvolve");
        Click("WaterUpgrade", 6);
        Click("WaterEvolve");
        Click("Continue");
        Run("wait 5");
        Assert.Equal(6, player.CurrentHealth);
        Run("wait 5");
        Assert.Equal(6, player.CurrentHealth);

        Enemy burning = Spawn(GameObject.Find("Fire").transform.position);
        Run("wait 0.02");
        int damage = ElementalDamageCalculate.CalculateDamageGiven(11, burning.FireResist);
        Assert.True(burning.fireEvolveAnimation.activeSelf);
        Assert.Equal(100 - 2 * damage, Health(burning));
        Run("wait 1");
        Assert.Equal(100 - 3 * damage, Health(burning));
        Run("wait 3");
        Assert.False(burning.fireEvolveAnimation.activeSelf);

        Enemy soaked = Spawn(GameObject.Find("Water").transform.position);
        Run("wait 0.02");
        var movement = soaked.GetComponent<EnemyMovement>();
        var body = soaked.GetComponent<Rigidbody2D>();
        Assert.Equal((0.3f, 20f), (movement.currentMoveSpeed, body.mass));
        Assert.Equal(0.3f, body.velocity.magnitude, 4);
        Run("wait 2");
        Assert.Equal((3f, 1f), (movement.currentMoveSpeed, body.mass));
    }
}

public class RoundTests
{
    [Fact]
    public void ARoundLastsTwoMinutesThenWeighsTheLivingEnemies()
    {
        ToMainScene();
        Assert.Contains("Round: 1\n", Run("show"));
        Assert.Equal(1 + 13 / 2f, Scenes.EnemyType.health);
        Scenes.EnemyType.numberOfEnemies = 1;
        Run("axis 1 0");
        Run("wait 119.9");
        Assert.Equal("mainScene", SceneManager.GetActiveScene().name);
        int[] living = new[] { "red", "green", "blue" }.Select(color => Object.FindObjectsOfType<Enemy>().Count(e => e.animator.GetBool(color))).ToArray();
        Assert.True(living.Sum() > 5);
        Run("wait 0.2");
        Assert.Contains("CharacterScreen\nSkillPoint: 10\n", Run("show"));
        float[] weights = { EnemyModifyWeight.fireWeight, EnemyModifyWeight.natureWeight, EnemyModifyWeight.waterWeight };
        Assert.Equal(living.Select(n => 1 + 0.01f * n), weights, (a, b) => System.Math.Abs(a - b) < 1e-4);
        for (int i = 0; i < 10; i++)
        {
            Run("click Water");
        }
        Run("click Skip");
        Assert.Contains("Round: 2\n", Run("show"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundMutesTheThemeSong()
    {
        ToMainScene();
        Transform player = GameObject.Find("Player").transform;
        Run("axis 1 0");
        Run("click Pause");
        Vector3 paused = player.position;
        Run("wait 1");
        Assert.Equal(paused, player.position);
        Assert.Contains("Resume: on\n", Run("show"));
        Run("click Resume");
        Run("wait 0.1");
        Assert.True(player.position.x > paused.x);
        Assert.Null(GameObject.Find("GamePaused"));

        Run("click Sound");
        Assert.True(ThemeSong.themeSong.mute);
        Assert.Contains("Sound: SoundOff, on\n", Run("show"));
        Run("click Sound");
        Assert.False(ThemeSong.themeSong.mute);
        Assert.Contains("Sound: SoundOn, on\n", Run("show"));
    }

    private static void Lose()
    {
        Scenes.EnemyType.numberOfEnemies = 0;
        Find<Player>("Player").CurrentHealth = 1;
        Spawn(new Vector3(0.9f, 0));
        Run("wait 0.02");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EveryRestartBringsBackTheStartingValues()
    {
        ToMainScene();
        for (int game = 0; game < 2; game++)
        {
            Object.FindObjectOfType<PlayerLevel>().GainXP(200);
            Scenes.Stats.statPoint.Value++;
            Run("wait 0.02");
            Run("click OrbSpeed");
            Run("click DropChance");
            Run("click Continue");
            RoundManager.roundCount = 3;
            GameManager played = GameManager.Instance;
            Lose();
            Run("click Restart");
            Assert.Equal("StartScreen", SceneManager.GetActiveScene().name);
            Assert.Equal(1, Time.timeScale);
            Assert.Equal((1, 150f, 5f), (RoundManager.roundCount, RotateAroundCharacter.rotationSpeed, DropItem.dropChance));
            Assert.Equal((1f, 8f, 10), (Scenes.EnemyType.health, Scenes.EnemyType.repeatRate, Scenes.EnemyType.numberOfEnemies));
            var stats = Scenes.Stats;
            Assert.Equal(new[] { 6f, 1f, 0f, 1f, 1f, 1f }, new Stat[] { stats.speed, stats.currentLevel, stats.statPoint, stats.fireDamage, stats.natureDamage, stats.waterDamage }.Select(s => s.Value));
            Assert.Equal((0, 200), (stats.currentXP, stats.xpToNextLevel));
            Assert.True(played == null);
            Assert.Equal(0, GameManager.Instance.orbSpeedImageCount);
            Run("click Start");
            Assert.Contains("FireValue: 1\n", Run("show"));
            for (int i = 0; i < 10; i++)
            {
                Run("click Fire");
            }
            Run("click Skip");
        }
    }
}
