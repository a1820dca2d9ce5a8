/*
 * Checks the menus through Play's commands: the main menu's Play and Quit, the volume sliders and
 * their stored values, the pause and upgrade menus opened by Escape and Tab, and the lose screen.
 * State is read from the active scene's build index, Time.timeScale and whether a menu object can
 * be found by name. Find sees only live objects, so a hidden menu reads as null.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsTheGameWithTimeRunningAndQuitEndsTheProgram()
    {
        var play = new Play();
        play.Do("click Play", "press Escape", "click Quit");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Quit in the pause menu goes back to build index 0 and leaves timeScale at the paused 0,
        // so Play must set it to 1 again.
        Assert.Equal(0f, Time.timeScale);

        play.Do("click Play");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);

        // The first Quit leaves the game scene; the second is the first scene's Quit, which asks
        // the program to end.
        play.Do("press Escape", "click Quit", "click Quit");
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void VolumeSlidersSetTheMixerInDecibelsAndLaterSlidersShowTheStoredValue()
    {
        // A first launch, with nothing stored: the sliders stay at full volume.
        ((IDictionary)typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        var play = new Play();
        play.Do("wait 0.1");
        Assert.Equal(1f, Play.Get<Slider>("Music").value);
        Assert.Equal(1f, Play.Get<Slider>("Sound").value);

        play.Do("slide Music 0.1", "slide Sound 0.5");
        // The mixer gets 20·log10 of the slider value: 0.1 gives -20 dB and 0.5 about -6.02, shown
        // as -6.
        Assert.Contains("mixer MusicVol: -20 dB", play.Do("show"));
        Assert.Contains("mixer SoundFX: -6 dB", play.Do("show"));

        play.Do("click Play", "press Escape", "wait 0.1");
        // In the game scene the pause menu's sliders must read back the stored 0.1 and 0.5.
        Assert.Equal(0.1f, Play.Get<Slider>("Music").value);
        Assert.Equal(0.5f, Play.Get<Slider>("Sound").value);

        play.Do("slide Sound 1", "click Quit", "wait 0.1");
        Assert.Equal(0.1f, Play.Get<Slider>("Music").value);
        // A change made in the pause menu is still there after Quit returns to the first scene.
        Assert.Equal(1f, Play.Get<Slider>("Sound").value);
    }

    [Fact]
    public void EscapePausesAndResumesAndThePauseMenuButtonsWork()
    {
        var play = new Play();
        play.Do("click Play", "hold W 0.5", "press Escape");
        Assert.NotNull(GameObject.Find("PauseMenuUI"));
        Assert.Equal(0f, Time.timeScale);
        play.Do("press Escape");
        Assert.Null(GameObject.Find("PauseMenuUI"));
        Assert.Equal(1f, Time.timeScale);

        play.Do("press Escape", "click Resume");
        Assert.Null(GameObject.Find("PauseMenuUI"));
        Assert.Equal(1f, Time.timeScale);

        play.Do("press Escape", "click Restart", "wait 0.1");
        // Restart puts the player back at z 0 after the walk forward.
        Assert.Equal(0f, Play.At("Player").z, 1);
        Assert.Equal(1f, Time.timeScale);

        play.Do("press Escape", "click Quit");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    // Rule: Escape closes the upgrade menu first, and only then pauses.
    [Fact]
    public void EscapeClosesTheUpgradeMenuBeforePausing()
    {
        var play = new Play();
        play.Do("click Play", "press Tab");
        Assert.NotNull(GameObject.Find("UpgradeMenu"));
        Assert.Equal(0f, Time.timeScale);

        play.Do("press Escape");
        Assert.Null(GameObject.Find("UpgradeMenu"));
        Assert.Null(GameObject.Find("PauseMenuUI"));
        Assert.Equal(1f, Time.timeScale);

        play.Do("press Escape");
        Assert.NotNull(GameObject.Find("PauseMenuUI"));
        play.Do("press Tab");
        Assert.Null(GameObject.Find("UpgradeMenu"));
    }

    [Fact]
    public void EachHitCostsTwentyAndAtZeroTheLoseScreenStopsTheGame()
    {
        // Stored before the game starts, so the lose screen must show this high score rather than
        // this run's score.
        PlayerPrefs.SetFloat("highScore", 42f);
        var play = new Play();
        play.Do("click Play", "wait 0.1");
        play.Target(GameObject.FindGameObjectWithTag("Enemy"));
        play.Do("wait 2.7");
        // Aimed at the enemy without firing, 2.7 seconds are enough for one enemy shot to land:
        // 100 - 20 = 80.
        Assert.Equal(80f, Play.Get<Slider>("HealthBar").value);

        // Waits at most 30 seconds, a second at a time, for the lose screen to appear.
        for (int i = 0; i < 30 && GameObject.Find("LoseMenu") == null; i++)
        {
            play.Do("wait 1");
        }
        Assert.Equal(0f, Play.Get<Slider>("HealthBar").value);
        Assert.Equal("42", Play.Get<Text>("HighScoreText").text);
        Assert.Contains("Music: clip LostMenu, playing", play.Do("show Music"));
        Assert.Equal(0f, Time.timeScale);

        Vector3 standing = Play.At("Player");
        // Once lost, Escape, Tab and W must all be ignored.
        play.Do("press Escape", "press Tab", "hold W 1");
        Assert.Null(GameObject.Find("PauseMenuUI"));
        Assert.Null(GameObject.Find("UpgradeMenu"));
        Assert.Equal(standing.z, Play.At("Player").z);
    }
}
