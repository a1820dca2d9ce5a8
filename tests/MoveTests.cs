/*
 * Checks walking, turning toward the pointer, and the camera rig's follow, turn and zoom through
 * Play's commands. The numbers follow from a speed of 6 units a second: holding W for 1 second
 * gives z 6, and D for 0.5 gives x 3.
 */
using UnityEngine;
using Xunit;

public class MoveTests
{
    [Fact]
    public void WasdWalksOnTheFloorRelativeToTheRigAndNotWhilePaused()
    {
        var play = new Play();
        play.Do("click Play", "hold W 1", "hold D 0.5");
        Assert.Equal(3f, Play.At("Player").x, 1);
        Assert.Equal(6f, Play.At("Player").z, 1);
        Assert.Equal(1f, Play.At("Player").y, 2);

        play.Do("press Escape", "hold S 1", "press Escape");
        Assert.Equal(6f, Play.At("Player").z, 1);

        // Q turns the rig 45 degrees and W then walks along the rig's forward, splitting 6 units
        // equally onto x and z: 6 × 0.7071 ≈ 4.24 each.
        play.Do("press Q", "wait 2", "hold W 1");
        Assert.Equal(3f + 6f * 0.7071f, Play.At("Player").x, 0);
        Assert.Equal(6f + 6f * 0.7071f, Play.At("Player").z, 0);
    }

    [Fact]
    public void ThePlayerTurnsToThePointUnderThePointer()
    {
        var play = new Play();
        play.Do("click Play", "wait 0.1");
        play.Aim(new Vector3(5f, 1f, 0f));
        play.Do("wait 0.1");
        Assert.Equal(90f, GameObject.Find("Player").transform.eulerAngles.y, 0);

        play.Aim(new Vector3(-3f, 1f, 3f));
        play.Do("wait 0.1");
        // From the start at the origin, a point at +x is yaw 90; (-3, 3) gives Atan2(-3, 3) = -45,
        // reported as 315.
        Assert.Equal(315f, GameObject.Find("Player").transform.eulerAngles.y, 0);
    }

    [Fact]
    public void TheRigFollowsTurnsAndZoomsWithinItsLimits()
    {
        var play = new Play();
        play.Do("click Play");
        play.Fight(1.5f);
        play.Do("hold D 1", "wait 1");
        Transform rig = GameObject.Find("CameraRig").transform;
        Transform view = GameObject.Find("Main Camera").transform;
        Assert.Equal(Play.At("Player").x, rig.position.x, 1);
        Assert.Equal(15f, rig.position.y, 1);

        play.Do("press Q", "wait 1");
        Assert.Equal(45f, rig.eulerAngles.y, 0);
        play.Do("press E", "press E", "wait 1");
        Assert.Equal(315f, rig.eulerAngles.y, 0);
        play.Do("press N", "wait 1");
        // N turns the rig back: a quaternion y component of 0 means no yaw.
        Assert.Equal(0f, rig.rotation.y, 2);

        play.Fight(3f);
        play.Do("hold R 1", "wait 1");
        // Holding R for a second brings the camera down to -6 and F up to 6; one scroll step then
        // gives 5.
        Assert.Equal(-6f, view.localPosition.y, 1);
        play.Do("hold F 1", "wait 1");
        Assert.Equal(6f, view.localPosition.y, 1);
        play.Do("scroll 1", "wait 1");
        Assert.Equal(5f, view.localPosition.y, 1);
    }
}
