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
