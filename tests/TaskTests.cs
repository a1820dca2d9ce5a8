using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TaskTests
{
    static float Value(string slider) => Play.Get<Slider>(slider).value;
    static TaskInput Tasks => GameObject.Find("Player").GetComponent<TaskInput>();
    static Color ColourOf(string name) => GameObject.Find(name).GetComponent<Renderer>().material.color;

    // Job 12
    [Fact]
    public void OxygenFallsUntilTheTasksAreDoneThenHealthFallsOnceItIsEmpty()
    {
        var play = new Play();
        play.Do("click Play", "wait 1");
        Assert.Equal(99f, Value("OxygenBar"), 1);
        play.Fight(13f);

        play.Do("wait 88");
        Assert.Equal(0f, Value("OxygenBar"));
        float health = Value("HealthBar");
        play.Do("wait 3");
        Assert.Equal(health - 3f, Value("HealthBar"), 1);

        play.Repair();
        float oxygen = Value("OxygenBar");
        play.Do("wait 2");
        Assert.Equal(oxygen + 2f, Value("OxygenBar"), 1);
    }

    // Job 13
    [Fact]
    public void HoldingSpaceInTheTaskAreasFillsTheBarsAndShowsThePuzzles()
    {
        var play = new Play();
        play.Do("click Play");
        play.Fight(1.5f);
        play.WalkTo(6f, 6f);
        ScoreCounter score = GameObject.Find("ScoreCounter").GetComponent<ScoreCounter>();
        float before = score.score;
        play.Do("hold Space 2.5");
        Assert.Equal(50f, Value("Task0Bar"), 0);
        Assert.Equal(before + 50f, score.score, 0);
        Assert.Null(GameObject.Find("WirePuzzle"));

        play.Do("hold Space 2.6");
        Assert.Equal(100f, Value("Task0Bar"), 0);
        Assert.NotNull(GameObject.Find("WirePuzzle"));
        Assert.Null(GameObject.Find("PanelPuzzle"));

        play.Fight(4f);
        play.WalkTo(-6f, 6f);
        play.Do("hold Space 5.1");
        Assert.Equal(100f, Value("Task1Bar"), 0);
        Assert.NotNull(GameObject.Find("PanelPuzzle"));
        Assert.True(Tasks.tasksDone);
    }
}
