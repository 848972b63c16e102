using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own game with `Game.Start()`, so prefs and time scale set in one test are
/// not relied on by the next.
/// </summary>
public class MenuTests
{
    [Fact]
    public void PauseStopsTheShipAndResumeGoesOn()
    {
        Controller c = Game.Start();
        // The single frame after Pause lets the pause take hold before the ship's z is recorded as
        // the baseline.
        c.Run("click PressStartPanel", "frames 30", "click Pause", "frames 1");
        float z = c.Ship().position.z;
        c.Run("frames 30");
        Assert.Equal(Controller.GameState.PauseMode, c.State);
        Assert.True(c.PausePanel.activeSelf);
        Assert.Equal(z, c.Ship().position.z);
        c.Run("click Resume", "frames 30");
        Assert.Equal(1, Time.timeScale);
        Assert.True(c.Ship().position.z > z);
    }

    [Fact]
    public void ChangeMusicFlipsThePrefTheSpritesAndTheVolume()
    {
        Controller c = Game.Start();
        c.Run("click ChangeMusic");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Same(c.MusicOff, c.Music2.sprite);
        Assert.Equal(0, AudioListener.volume);
        c.Run("click ChangeMusic");
        Assert.Same(c.MusicOn, c.Music1.sprite);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Controller c = Game.Start();
        var output = new StringWriter();
        // The store URL is read from console output, so the writer is swapped in and restored
        // before asserting.
        TextWriter console = Console.Out;
        Console.SetOut(output);
        c.Run("click Rate");
        Console.SetOut(console);
        Assert.Contains("id=com.ExampleStudio.RacingPlanet", output.ToString());
    }

    [Fact]
    public void DebugKeys()
    {
        Controller c = Game.Start();
        // From a fresh start two presses of C give 20 coins, so each press adds 10.
        c.Run("key C", "key C");
        Assert.Equal(20, PlayerPrefs.GetInt("Money"));
        c.Run("key S");
        Assert.False(c.Body().enabled);
        c.Run("key S");
        Assert.True(c.Body().enabled);
        c.Run("key F", "key F");
        // Compared to 4 decimals because two float steps do not land exactly on 1.1.
        Assert.Equal(1.1f, Time.timeScale, 4);
        c.Run("key N");
        Assert.Equal(1, Time.timeScale);
        // R clears the prefs, including the first-run marker "Setted".
        c.Run("key R");
        Assert.False(PlayerPrefs.HasKey("Setted"));
    }
}
