/*
 * Plays the game scene through typed commands. Each test starts a run from the menu, then drives
 * frames, the horizontal axis, tilt, ability buttons and collisions, and checks the player,
 * spawners, boosters and the lose window. Spawned waits until an object with a tag exists, so
 * later commands can hit or watch it by name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest
{
    static void StartRun()
    {
        Start("call MenuManager StartGame", "frames 2");
    }

    /// <summary>Runs frames until an item with that tag has spawned, and names it.</summary>
    static string Spawned(string tag)
    {
        // Polls in steps of 60 frames, at most 100 times. If nothing with the tag appears, First
        // on the next line throws and the test fails.
        for (int i = 0; i < 100 && !Engine.Objects.Any(go => go.CompareTag(tag)); i++)
            Run("frames 60");
        return Engine.Objects.First(go => go.CompareTag(tag)).name;
    }

    static Vector3 PlayerPosition
    {
        get { return Get("Player").transform.localPosition; }
    }

    [Fact]
    public void ObstaclesAndCoinsSpawnMoveAndSpeedRises()
    {
        StartRun();
        Assert.Equal(1, Application.loadedLevel);
        Spawned("obstacle");
        GameObject coin = Get(Spawned("money"));
        float z = coin.transform.position.z;
        Run("frames 30");
        Assert.True(coin.transform.position.z < z);
        Assert.True(Script<ObstacleManager>("ObstacleManager").currentSpeed > 10f);
    }

    [Fact]
    public void ButtonsSteerWithinTheTrack()
    {
        StartRun();
        Assert.True(Active("BtnLeft"));
        Run("axis Horizontal 1", "frames 30");
        // The expected value is 31 frames at 5 units per second, 1/60 s each: 31 × 5 / 60 ≈ 2.583,
        // compared to 3 decimals.
        Assert.Equal(31 * 5f / 60, PlayerPosition.x, 3);
        Run("frames 60");
        // Another 60 frames would carry the player to about 7.58, so 3 is the track edge where the
        // position is held.
        Assert.Equal(3f, PlayerPosition.x);
        Run("axis Horizontal -1", "frames 300");
        // 300 frames to the left cover 25 units, far more than the 6 from edge to edge, so the
        // player stops at the other edge.
        Assert.Equal(-3f, PlayerPosition.x);
    }

    [Fact]
    public void TiltSteersWhenChosenAndHidesTheButtons()
    {
        PlayerPrefs.SetInt("controlType", 1);
        StartRun();
        Assert.False(Active("BtnLeft"));
        Run("axis Horizontal 1", "tilt -0.25", "frames 60");
        // The axis points right yet x is negative. With tilt chosen, the −0.25 tilt steers left at
        // 2.5 units per second: −61 × 2.5 / 60 ≈ −2.542.
        Assert.Equal(-61 * 2.5f / 60, PlayerPosition.x, 3);
    }

    [Fact]
    public void SlowTimeUsesAChargeAndCoolsDown()
    {
        PlayerPrefs.SetInt("abil1", 1);
        PlayerPrefs.SetInt("abil0", 1);
        StartRun();
        Assert.Equal("1", Label("TimeCount"));
        Run("call Player ButtonAbilClick 1", "frames 1");
        // Slow time halves the time scale, spends its only charge, disables its own button and
        // hides the shield fill while it runs.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("0", Label("TimeCount"));
        Assert.False(Script<Button>("BtnTime").interactable);
        Assert.False(Script<Image>("BtnShieldFill").enabled);

        // One booster at a time: the shield keeps its charge.
        Run("call Player ButtonAbilClick 0");
        Assert.Equal(1, PlayerPrefs.GetInt("abil0"));

        // 320 frames outlast the booster. Afterwards time is normal and the button is refilled and
        // clickable again.
        Run("frames 320");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Script<Button>("BtnTime").interactable);
        Assert.Equal(1f, Script<Image>("BtnTimeFill").fillAmount);

        // No charge left: nothing happens.
        Run("call Player ButtonAbilClick 1", "frames 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ACoinAddsMoneyAndScore()
    {
        StartRun();
        GameObject coin = Get(Spawned("money"));
        Run("hit Player " + coin.name);
        Assert.Equal(1f, PlayerPrefs.GetFloat("%MONEY%"));
        Assert.Equal("1", Label("Score"));
        Assert.True(Script<AudioSource>("CollectSound").isPlaying);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the coin
        // was removed on pickup.
        Assert.True(coin == null);
    }

    [Fact]
    public void AnObstacleEndsTheRunButNotUnderTheShield()
    {
        PlayerPrefs.SetInt("abil0", 1);
        StartRun();
        string obstacle = Spawned("obstacle");
        Run("call Player ButtonAbilClick 0", "hit Player " + obstacle);
        Assert.False(Active("LoseWindow"));

        // After 320 frames the shield has run out. The same obstacle then ends the run, stopping
        // music, player control and obstacle generation.
        Run("frames 320", "hit Player " + obstacle);
        Assert.True(Active("LoseWindow"));
        Assert.True(GameManager.Instance.windowsActive);
        Assert.False(Script<AudioSource>("Music").isPlaying);
        Assert.False(Script<PlayerController>("Player").isActive);
        Assert.False(Script<ObstacleManager>("ObstacleManager").IsGenerateObstacle);

        Run("call GameManager OnBtnMenu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Active("MainMenu"));
    }

    [Fact]
    public void TheTriggerZonePrintsWhatEntersIt()
    {
        StartRun();
        Run("hit TrigerZone Player");
        Assert.Contains("gkhsfjghf", Output);
    }
}
