/*
 * Plays the game from the menu through a Play object and checks the task flow by reading objects
 * in the scene by name. It covers oxygen and health draining, task bars filling while Space is
 * held, the wire puzzle opening the first door, the flashed-panel puzzle opening the second door,
 * and the radio winning the game. The small helpers read slider values, material colours and
 * positions, so the tests rely on scene names such as Panel0 to Panel8. ReachThePanels is the
 * shared start for the panel tests, and Pick turns a panel index into a floor spot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskTests
{
    static float Value(string slider) => Play.Get<Slider>(slider).value;
    /// <summary>
    /// Looked up on every access rather than cached, so after a restart it returns whichever Player
    /// exists at that moment.
    /// </summary>
    static TaskInput Tasks => GameObject.Find("Player").GetComponent<TaskInput>();
    static Vector3 At(string name) => Play.At(name);
    /// <summary>
    /// Colour equality is exact, so a panel partway through a fade counts as not yellow; results
    /// come in index order, e.g. yellow panels 7 and 2 give [2, 7].
    /// </summary>
    static int[] Yellow() => Enumerable.Range(0, 9).Where(i => ColourOf("Panel" + i).Equals(Color.yellow)).ToArray();

    static void Pick(Play play, int panel)
    {
        // Panels sit in a 3x3 grid two units apart around (-22, 0), with column panel % 3 and row
        // panel / 3 each shifted to -1..1; panel 5 gives (-20, 0) and panel 0 gives (-24, -2).
        play.WalkTo(-22f + 2f * (panel % 3 - 1), 2f * (panel / 3 - 1));
        play.Do("press Space");
    }

    // Repairs both tasks, which shows the first pattern, then clears room 2 of its wave.
    static Play ReachThePanels(out int[] pattern)
    {
        var play = new Play();
        play.Do("click Play");
        play.Repair();
        pattern = Yellow();
        play.WalkTo(-13f, 6f);
        play.Fight(10f);
        return play;
    }
    static Color ColourOf(string name) => GameObject.Find(name).GetComponent<Renderer>().material.color;

    [Fact]
    public void OxygenFallsUntilTheTasksAreDoneThenHealthFallsOnceItIsEmpty()
    {
        var play = new Play();
        play.Do("click Play", "wait 1");
        // Precision 1 rounds to one decimal place, so any oxygen value from 98.95 to 99.05 passes
        // after the first second.
        Assert.Equal(99f, Value("OxygenBar"), 1);
        play.Fight(13f);

        play.Do("wait 88");
        Assert.Equal(0f, Value("OxygenBar"));
        float health = Value("HealthBar");
        play.Do("wait 3");
        // Once oxygen is empty, health drops by one per second.
        Assert.Equal(health - 3f, Value("HealthBar"), 1);

        play.Repair();
        float oxygen = Value("OxygenBar");
        play.Do("wait 2");
        // After both repairs, oxygen climbs back at one per second.
        Assert.Equal(oxygen + 2f, Value("OxygenBar"), 1);
    }

    [Fact]
    public void HoldingSpaceInTheTaskAreasFillsTheBarsAndShowsThePuzzles()
    {
        var play = new Play();
        play.Do("click Play");
        play.Fight(1.5f);
        play.WalkTo(6f, 6f);
        ScoreCounter score = GameObject.Find("ScoreCounter").GetComponent<ScoreCounter>();
        float before = score.score;
        // A 2.5 s hold brings the bar to 50 and the score up by the same 50.
        play.Do("hold Space 2.5");
        Assert.Equal(50f, Value("Task0Bar"), 0);
        Assert.Equal(before + 50f, score.score, 0);
        Assert.Null(GameObject.Find("WirePuzzle"));

        // The wire puzzle appears only once the bar reaches 100, not at 50.
        play.Do("hold Space 2.6");
        Assert.Equal(100f, Value("Task0Bar"), 0);
        Assert.NotNull(GameObject.Find("WirePuzzle"));
        Assert.Null(GameObject.Find("PanelPuzzle"));

        play.Fight(4f);
        play.WalkTo(-6f, 6f);
        play.Do("hold Space 5.1");
        Assert.Equal(100f, Value("Task1Bar"), 0);
        Assert.NotNull(GameObject.Find("PanelPuzzle"));
        // tasksDone is set only after both bars are full.
        Assert.True(Tasks.tasksDone);
    }

    [Fact]
    public void TurningBothWiresToTheirTargetsLightsThemAndOpensTheFirstDoor()
    {
        var play = new Play();
        play.Do("click Play");
        play.RepairTask0();
        Assert.Equal(Color.green, ColourOf("WireBefore0"));
        Assert.Equal(Color.white, ColourOf("WireAfter0"));

        play.WalkTo(-6f, -2f);
        play.Do("press Space", "wait 1");
        // One press turns the wire to 90 degrees but leaves it white; the second press lights it
        // and its WireAfter partner, and Door1R starts at z 4.
        Assert.Equal(90f, GameObject.Find("LWire0").transform.eulerAngles.z, 0);
        Assert.Equal(Color.white, ColourOf("LWire0"));
        play.Do("press Space", "wait 1");
        Assert.Equal(Color.green, ColourOf("LWire0"));
        Assert.Equal(Color.green, ColourOf("WireAfter0"));
        Assert.Equal(4f, At("Door1R").z);

        play.WalkTo(-3f, -2f);
        play.Do("press Space", "wait 0.5", "press Space", "wait 1.5");
        Assert.Equal(Color.green, ColourOf("LWire1"));
        Assert.Equal(Color.green, ColourOf("WireAfter1"));
        play.Do("wait 2");
        // Two seconds later the door halves have slid to z 6 and z 0.
        Assert.Equal(6f, At("Door1R").z, 2);
        Assert.Equal(0f, At("Door1L").z, 2);

        // Wires laid the other way round are not done before they are turned.
        play.Do("press Escape", "click Restart");
        Puzzle wires = Tasks.puzzle[0].GetComponent<Puzzle>();
        // Starting angles of 180 and 0 for the two wires must still show white when the puzzle
        // opens.
        wires.LshapeWire[0].transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        wires.LshapeWire[1].transform.rotation = Quaternion.identity;
        Tasks.puzzle[0].SetActive(true);
        play.Do("wait 1");
        Assert.Equal(Color.white, ColourOf("LWire0"));
        Assert.Equal(Color.white, ColourOf("LWire1"));
    }

    // With the high score reset in the Inspector, this game's score becomes the high score.
    [Fact]
    public void OnceTheTasksAreDoneTheRadioWinsTheGameAndKeepsTheHighScore()
    {
        PlayerPrefs.SetFloat("highScore", 1000f);
        var play = new Play();
        play.Do("click Play");
        GameObject.Find("ScoreCounter").GetComponent<ScoreCounter>().ResetHighscor = true;
        play.Repair();
        play.WalkTo(-13f, 6f);
        play.Fight(10f);
        play.WalkTo(-34f, 9f);
        play.WalkTo(-34f, 11f);
        play.Fight(6f);
        play.WalkTo(-34f, 25f);
        play.Do("hold Space 5.1");

        Assert.NotNull(GameObject.Find("WinMenu"));
        float score = GameObject.Find("ScoreCounter").GetComponent<ScoreCounter>().score;
        Assert.True(score > 300f);
        // Both texts show the score rounded to a whole number.
        Assert.Equal(score.ToString("0"), Play.Get<Text>("ScoreText").text);
        Assert.Equal(score.ToString("0"), Play.Get<Text>("HighScoreText").text);
        Assert.Contains("Music: clip WinMenu, playing", play.Do("show Music"));
        // Time is stopped on the win screen, so the Escape press and the held A key neither open
        // the pause menu nor move the player off x -34.
        Assert.Equal(0f, Time.timeScale);
        play.Do("press Escape", "hold A 1");
        Assert.Null(GameObject.Find("PauseMenuUI"));
        Assert.Equal(-34f, At("Player").x, 1);

        play.Do("click Restart", "wait 0.1");
        // After the restart, the stored high score equals the winning score.
        Assert.Equal(score, GameObject.Find("ScoreCounter").GetComponent<ScoreCounter>().highScore);
    }

    [Fact]
    public void PickingFiveRoundsOfFlashedPanelsOpensTheSecondDoor()
    {
        Play play = ReachThePanels(out int[] pattern);
        for (int round = 1; round <= 5; round++)
        {
            // Round r flashes exactly r panels.
            Assert.Equal(round, pattern.Length);
            foreach (int panel in pattern)
            {
                Pick(play, panel);
                Assert.Equal(Color.green, ColourOf("Panel" + panel));
            }
            play.Do("wait 0.1");
            Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(Color.green, ColourOf("Panel" + i)));
            // Picks while the round flashes green are not taken.
            int last = pattern[^1];
            play.Do("wait 0.2", "press Space");
            // Moves one step to a neighbour in the same row, right from the left column and left
            // otherwise, so the pick stays inside the grid.
            Pick(play, last % 3 == 0 ? last + 1 : last - 1);
            Assert.DoesNotContain(true, GameObject.Find("PanelPuzzle").GetComponent<Puzzle2>().panelChosen);
            play.Do("wait 0.7");
            // Reads the next pattern while it flashes, then waits for the flash to end before
            // picking.
            pattern = Yellow();
            play.Do("wait 2.1");
        }
        // After the fifth round no panel flashes again.
        Assert.Empty(pattern);
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(Color.green, ColourOf("Panel" + i)));
        Assert.Equal(-31f, At("Door2R").x, 2);
        Assert.Equal(-37f, At("Door2L").x, 2);
    }

    // Rule: a wrong pick flashes red and shows a pattern of the same length again.
    [Fact]
    public void AWrongPickKeepsTheLevelAndShowsThePatternAgain()
    {
        Play play = ReachThePanels(out int[] pattern);
        Pick(play, pattern[0]);
        play.Do("wait 1.3");
        pattern = Yellow();
        play.Do("wait 2.1");
        // Picks the two lowest panels outside the two-panel pattern.
        foreach (int panel in Enumerable.Range(0, 9).Except(pattern).Take(2))
        {
            Pick(play, panel);
        }
        play.Do("wait 0.1");
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(Color.red, ColourOf("Panel" + i)));
        play.Do("wait 1.2");
        Assert.Equal(2, Yellow().Length);
        // The level number stays at 1 after the wrong pick.
        Assert.Equal(1, GameObject.Find("PanelPuzzle").GetComponent<Puzzle2>().panelLevel);
    }

    // Every one of the nine panels can flash.
    [Fact]
    public void EveryPanelCanFlash()
    {
        var play = new Play();
        var flashed = new HashSet<int>();
        play.Do("click Play");
        for (int game = 0; game < 200; game++)
        {
            // Opens the panel puzzle directly, with no repairs, and reads its first flash; over
            // 200 restarts the union must cover all nine indices.
            Tasks.puzzle[1].SetActive(true);
            play.Do("wait 0.1");
            flashed.UnionWith(Yellow());
            play.Do("press Escape", "click Restart");
        }
        Assert.Equal(Enumerable.Range(0, 9), flashed.OrderBy(i => i));
    }
}
