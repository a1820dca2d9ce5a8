/*
 * Plays whole fights through Play's text commands and checks shooting, enemy aim and death, the
 * room waves, kill milestones and upgrades, and the room marks. Each test starts a new Play, which
 * begins the game afresh, then sends commands that advance time and reads the result from live
 * objects and the UI that is shown. The static properties look objects up by name or tag each time
 * they are read, so they always see the current scene. Tests run one at a time because Play turns
 * off parallel runs for the assembly and Host's state is static.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Read anew on each use, so an array kept in a local still holds the bullets of the moment it
    /// was taken after they are gone.
    /// </summary>
    static GameObject[] Bullets => GameObject.FindGameObjectsWithTag("Bullet");
    static EnemySpawner Spawner => GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>();
    static UpgradesMenu Upgrades => GameObject.Find("UpgradesMenu").GetComponent<UpgradesMenu>();
    static TaskInput Tasks => GameObject.Find("Player").GetComponent<TaskInput>();

    [Fact]
    public void Mouse0FiresEveryFireRateButNotWhilePausedOrRepairing()
    {
        var play = new Play();
        // Walks up and to the right, then holds Space together with Mouse0; by the test's name, no
        // shot may come out while repairing.
        play.Do("click Play", "hold W D 1.1", "hold Space Mouse0 0.3", "wait 0.1");
        Assert.Empty(Bullets);
        // Mouse0 held while paused must fire nothing, and the second Escape resumes.
        play.Do("press Escape", "hold Mouse0 0.4", "press Escape");
        Assert.Empty(Bullets);

        // Away from the enemy, so that no shot is stopped.
        play.Aim(Play.At("Player") * 2f - GameObject.FindGameObjectWithTag("Enemy").transform.position);
        play.Do("hold Mouse0 0.4");
        GameObject[] shots = Bullets;
        Assert.Equal(2, shots.Length);
        Assert.Contains("Effects: clip GunShot, playing", play.Do("show Effects"));
        // More than 5 units away after at most 0.4 seconds, so shots travel rather than sit where
        // they spawn.
        Assert.True((shots[0].transform.position - Play.At("Player")).magnitude > 5f);

        // Nothing stands in their way, so both bullets must have ended on their own within three
        // seconds.
        play.Do("wait 3");
        Assert.DoesNotContain(shots[0], Host.Live());
        Assert.DoesNotContain(shots[1], Host.Live());
    }

    [Fact]
    public void AnEnemyFacesThePlayerFiresAndDiesOfTwoHitsForTenScore()
    {
        var play = new Play();
        play.Do("click Play", "wait 1.9");
        Transform enemy = GameObject.FindGameObjectWithTag("Enemy").transform;
        Vector3 toPlayer = Play.At("Player") - enemy.position;
        // The yaw toward the player from Atan2(x, z), folded into 0..360 the way eulerAngles
        // reports it: toward -x gives -90 + 360 = 270. Precision 0 compares after rounding to
        // whole degrees.
        Assert.Equal((Mathf.Atan2(toPlayer.x, toPlayer.z) * Mathf.Rad2Deg + 360f) % 360f, enemy.eulerAngles.y, 0);
        Assert.Empty(Bullets);
        play.Do("wait 0.2");
        // The shot flies, or has already hit the player.
        Assert.Equal(1, Bullets.Length + (int)(100f - Play.Get<Slider>("HealthBar").value) / 20);

        play.Target(enemy.gameObject);
        play.Do("hold Mouse0 0.1", "wait 1");
        Assert.Contains(enemy.gameObject, Host.Live());
        // The first burst only wounds; the second kills, and the death adds 10 to the score and 1
        // to the kill count.
        play.Do("hold Mouse0 0.1", "wait 1");
        Assert.DoesNotContain(enemy.gameObject, Host.Live());
        Assert.Equal(10f, GameObject.Find("ScoreCounter").GetComponent<ScoreCounter>().score);
        Assert.Equal(1, Spawner.enemyKilledCount);
        Assert.Contains("Effects: clip EnemyDead, playing", play.Do("show Effects"));
    }

    // The waves, each in its own room's corners; the bosses fire in bursts of 3.
    [Fact]
    public void EachRoomSendsItsWaveInsideItsCorners()
    {
        var play = new Play();
        play.Do("click Play");
        // Thirteen seconds of fighting sees room 1's whole wave of three, all between x -8 and 8.
        play.Fight(13f);
        Assert.Equal("1", Play.Get<Text>("Room").text);
        Assert.Equal(3, play.enemiesSeen.Count);
        Assert.All(play.enemiesSeen, e => Assert.InRange(e.transform.position.x, -8f, 8f));

        // Crossing x -10 enters room 2, whose wave of four must appear between x -38 and -12.
        play.WalkTo(-13f, 0f);
        Assert.Equal("2", Play.Get<Text>("Room").text);
        play.enemiesSeen.Clear();
        play.Fight(10f);
        Assert.Equal(4, play.enemiesSeen.Count);
        Assert.All(play.enemiesSeen, e => Assert.InRange(e.transform.position.x, -38f, -12f));

        // Two steps: first up to z 9, still in room 2, then past the z 10 mark into room 3.
        play.WalkTo(-34f, 9f);
        play.WalkTo(-34f, 11f);
        Assert.Equal("3", Play.Get<Text>("Room").text);
        Assert.Contains("Music: clip bossEncounter, playing", play.Do("show Music"));
        play.Do("wait 3.6");
        GameObject[] bosses = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(new[] { "Boss", "Boss" }, bosses.Select(b => b.name));
        Assert.All(bosses, b => Assert.InRange(b.transform.position.z, 12f, 28f));

        // The first boss's first burst, seen frame by frame.
        var shots = new HashSet<GameObject>();
        // Sixty frames of 0.017 seconds make about one second; the set counts each bullet once
        // though it is seen on many frames, so 3 means one burst of three.
        for (int frame = 0; frame < 60; frame++)
        {
            play.Do("wait 0.017");
            shots.UnionWith(Bullets);
        }
        Assert.Equal(3, shots.Count);

        // Room 2 entered while room 1's wave still comes: each wave sends its own count.
        play.Do("press Escape", "click Restart");
        play.enemiesSeen.Clear();
        play.Fight(7f);
        play.WalkTo(-13f, 0f);
        play.Fight(10f);
        Assert.Equal(7, play.enemiesSeen.Count);
    }

    [Fact]
    public void KillMilestonesGivePointsThatBuyTheUpgrades()
    {
        var play = new Play();
        play.Do("click Play");
        play.Fight(13f);
        // Room 1's three kills reach the first milestone, worth one point.
        Assert.Equal(1, Upgrades.UpgradePoint);

        play.Do("press Tab");
        // Tab opens the upgrade menu, which stops time until it is closed.
        Assert.Equal(0f, Time.timeScale);
        play.Do("click Weapon", "press Tab");
        Assert.Equal(Color.green, Upgrades.text[1].color);
        Assert.Equal(1f, Time.timeScale);

        play.WalkTo(-13f, 0f);
        play.Do("wait 0.5");
        // The bought weapon upgrade shows as damage 20 on an enemy spawned after the purchase,
        // against 10 without it.
        Assert.Equal(20, GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemy>().damageToEnemy);
        play.Fight(10f);
        Assert.Equal(7, Spawner.enemyKilledCount);
        // Seven kills, 3 + 4, reach the second milestone: one point spent on Weapon plus one new
        // leaves 1.
        Assert.Equal(1, Upgrades.UpgradePoint);

        play.Do("press Tab", "click Equipment");
        // Equipment doubles taskBarSpeed from 20 to 40 and sets addScore to 1.5.
        Assert.Equal(40f, Tasks.taskBarSpeed);
        Assert.Equal(1.5f, Tasks.addScore);
        Assert.Equal(Color.green, Upgrades.text[0].color);
    }

    // Rules: an upgrade needs a point and is bought once; a milestone gives its point once.
    [Fact]
    public void UpgradesAreNotBoughtTwiceOrWithoutAPointAndMilestonesPayOnce()
    {
        var play = new Play();
        // With no points yet, both purchases must change nothing.
        play.Do("click Play", "press Tab", "click Equipment", "click Weapon", "press Tab");
        Assert.Equal(20f, Tasks.taskBarSpeed);
        Assert.Equal(10, Upgrades.damageToEnemy);
        Assert.Equal(Color.white, Upgrades.text[0].color);

        play.Fight(13f);
        play.WalkTo(-13f, 0f);
        play.Fight(10f);
        Assert.Equal(7, Spawner.enemyKilledCount);
        play.Do("wait 1");
        Assert.Equal(2, Upgrades.UpgradePoint);

        // The second click on Equipment must neither spend a point nor raise the speed again.
        play.Do("press Tab", "click Equipment", "click Equipment");
        Assert.Equal(40f, Tasks.taskBarSpeed);
        Assert.Equal(1, Upgrades.UpgradePoint);
    }

    // Rule: the room boundaries at x -10 and z 10.
    [Fact]
    public void RoomsChangeAtTheirMarks()
    {
        var play = new Play();
        // At 6 units a second from x 0, 1.65 seconds of A reach x -9.9, short of -10; 0.03 more
        // reach -10.08, past the mark.
        play.Do("click Play", "hold A 1.65");
        Assert.Equal("1", Play.Get<Text>("Room").text);
        play.Do("hold A 0.03");
        Assert.Equal("2", Play.Get<Text>("Room").text);
        // Likewise along z from 0: 9.9 stays in room 2, 10.08 enters room 3.
        play.Do("hold W 1.65");
        Assert.Equal("2", Play.Get<Text>("Room").text);
        play.Do("hold W 0.03");
        Assert.Equal("3", Play.Get<Text>("Room").text);
    }
}
