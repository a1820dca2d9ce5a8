using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A player at the start (example/): types its commands and looks at what the scenes show.
/// </summary>
public class Play
{
    public readonly HashSet<GameObject> enemiesSeen = new HashSet<GameObject>();

    public Play()
    {
        Host.Log = TextWriter.Null;
        Game.Begin();
    }

    public string Do(params string[] lines)
    {
        var output = new StringWriter();
        foreach (string line in lines)
        {
            Game.Run(line, output);
        }
        return output.ToString();
    }

    public static T Get<T>(string name) where T : Component => Game.Showing<T>(name);
    public static Vector3 At(string name) => GameObject.Find(name).transform.position;

    public void Aim(Vector3 at)
    {
        Vector3 pixel = Camera.main.WorldToScreenPoint(new Vector3(at.x, 1f, at.z));
        Do(FormattableString.Invariant($"mouse {pixel.x} {pixel.y}"));
    }

    // Aims at the enemy, first stepping aside where the two stand too close for a shot to hit.
    public void Target(GameObject enemy)
    {
        Vector3 gap = At("Player") - enemy.transform.position;
        if (Math.Abs(gap.x) < 1.5f && Math.Abs(gap.z) < 1.5f)
        {
            Do(gap.x < 0f ? "hold A 0.3" : "hold D 0.3");
        }
        Aim(enemy.transform.position);
    }

    // Aims at an enemy and fires, a tenth of a second at a time, for that long.
    public void Fight(float seconds)
    {
        for (int i = 0; i < seconds * 10f; i++)
        {
            GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy").FirstOrDefault();
            if (enemy == null)
            {
                Do("wait 0.1");
                continue;
            }
            enemiesSeen.UnionWith(GameObject.FindGameObjectsWithTag("Enemy"));
            Target(enemy);
            Do("hold Mouse0 0.1");
        }
    }

    // Walks along x, then along z, with the camera rig facing its first way.
    public void WalkTo(float x, float z)
    {
        Vector3 from = At("Player");
        Do(FormattableString.Invariant($"hold {(x < from.x ? "A" : "D")} {Math.Abs(x - from.x) / 6f}"));
        Do(FormattableString.Invariant($"hold {(z < from.z ? "S" : "W")} {Math.Abs(z - from.z) / 6f}"));
    }

    // Fights the first enemy, repairs Task0, then fights the rest of room 1's wave.
    public void RepairTask0()
    {
        Fight(1.5f);
        WalkTo(6f, 6f);
        Do("hold Space 5.1");
        Fight(4f);
    }

    // Repairs Task0, then Task1.
    public void Repair()
    {
        RepairTask0();
        WalkTo(-6f, 6f);
        Do("hold Space 5.1");
    }
}
