/*
 * Drives the player in AtlasCity with simulated keys, mouse and touches, and checks walking,
 * jumping, wall jumps, landing daze and the mobile controls. Each test calls load first, which
 * reloads the scene and refreshes the four fields, so no test depends on what another left behind.
 * Keys and mouse stay set in Host until changed. Touches are fed one frame at a time through
 * World.touch, and MobileControl is read right after the frame that saw them.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Set by load from the newly loaded scene; these are stale after the next load.
    /// </summary>
    Transform player;
    FirstPersonController controller;
    CharacterController body;
    MotionBlur blur;

    /// <summary>
    /// Every scene load creates new objects, so all four fields are reassigned here each time;
    /// mobile is passed straight on to World.load.
    /// </summary>
    void load(bool mobile = false)
    {
        World.load("AtlasCity", mobile);
        player = GameObject.Find("Player").transform;
        controller = player.GetComponent<FirstPersonController>();
        body = player.GetComponent<CharacterController>();
        blur = World.find<MotionBlur>("Player/Camera");
    }

    [Fact]
    public void walksRunsJumpsAndLandsWithFootstepsAndHeadBob()
    {
        load();
        AudioSource audio = player.GetComponent<AudioSource>();
        Host.Press(KeyCode.W, true);
        World.frames(10);
        // Ten frames with W held reach z = 1.
        Assert.Equal(1f, player.position.z, 3);
        // The camera has moved off (0, .8, 0), which shows the head bob.
        Assert.NotEqual(new Vector3(0, .8f, 0), World.find<Transform>("Player/Camera").localPosition);
        Assert.Contains(audio.played, c => c.name.StartsWith("Footstep"));
        Host.Press(KeyCode.LeftShift, true);
        World.frames(10);
        // With shift added, ten more frames reach z = 3, so running covers twice the walking
        // distance per frame.
        Assert.Equal(3f, player.position.z, 3);
        Host.Press(KeyCode.W, false);
        // W is released first so the jump goes straight up and only height is checked.
        Host.Press(KeyCode.Space, true);
        Host.Frame();
        // a second drawn frame before the next physics step keeps the press
        controller.SendMessage("Update");
        // Nineteen frames after the jump the player is above y = 2; fifty more leave it resting
        // and grounded at y = 1.
        World.frames(19);
        Assert.True(player.position.y > 2);
        World.frames(50);
        Assert.Equal(1f, player.position.y, 3);
        Assert.True(body.isGrounded);
        // The last two clips played must be the jump and then the landing, in that order.
        Assert.Equal(new[] { "Jump", "Land" }, audio.played.Skip(audio.played.Count - 2).Select(c => c.name));
    }

    [Fact]
    public void wallJumpPushesAwayFromTheWallWithJumpSpeed()
    {
        load();
        // The player is placed at x = -1.9 and 5 up, and one frame runs before Space is pressed.
        player.position = new Vector3(-1.9f, 5, 0);
        Host.Frame();
        Host.Press(KeyCode.Space, true);
        World.frames(2);
        // The jump gives 10 upward and a push of 8 along x.
        Assert.Equal(8f, body.velocity.x, 3);
        Assert.Equal(10f, body.velocity.y, 3);
    }

    [Fact]
    public void hardLandingDazesUntilTheBlurTimeRunsOut()
    {
        load();
        player.position = new Vector3(0, 40, 0);
        Host.Frame();
        // Starts at 0, so only downward speeds lower it; the loop keeps the fastest fall seen
        // before the frame that grounds the player.
        float lowest = 0;
        while (!body.isGrounded)
        {
            lowest = System.Math.Min(lowest, body.velocity.y);
            Host.Frame();
        }
        Assert.True(blur.enabled);
        // The blur amount is the fall speed over 50, times 3: a fall at -25 would give .5 * 3 =
        // 1.5.
        Assert.Equal(Mathf.Abs(lowest / 50) * 3, blur.blurAmount, 3);
        // Walk speed, run speed and X sensitivity all drop to a third: 5/3, 10/3 and 2/3.
        Assert.Equal(5f / 3, controller.m_WalkSpeed, 3);
        Assert.Equal(10f / 3, controller.m_RunSpeed, 3);
        Assert.Equal(2f / 3, controller.m_MouseLook.XSensitivity, 3);
        // The blur amount also serves as the daze length in seconds, which the loop below checks
        // to one decimal place.
        float dazedAt = Time.time, length = blur.blurAmount;
        while (blur.enabled)
            Host.Frame();
        Assert.Equal(length, Time.time - dazedAt, 1);
        Assert.Equal(5f, controller.m_WalkSpeed, 3);
        // Walk speed is back as soon as the blur turns off, but Y sensitivity is checked only
        // after one more frame.
        Host.Frame();
        Assert.Equal(2f, controller.m_MouseLook.YSensitivity, 3);
    }

    [Fact]
    public void slowLandingDoesNotDaze()
    {
        load();
        player.position = new Vector3(0, 5, 0);
        // A 5-unit fall lands slowly enough that no blur or slowdown follows.
        World.frames(60);
        Assert.True(body.isGrounded);
        Assert.False(blur.enabled);
        Assert.Equal(5f, controller.m_WalkSpeed);
    }

    [Fact]
    public void mouseAndViewDragTurnThePlayerAndTiltTheCamera()
    {
        load();
        // Mouse (10, 5) gives a yaw of 20 and a camera pitch of 350, which is 10 degrees up, so
        // each axis moves by twice its input.
        Host.mouse = new Vector2(10, 5);
        Host.Frame();
        Assert.Equal(20f, player.GetComponent<PlayerController>().getYRot(), 3);
        Assert.Equal(350f, World.find<Transform>("Player/Camera").localRotation.eulerAngles.x, 3);

        // The reload starts from a fresh yaw, so the 30 comes from the 15-unit drag alone, again
        // doubled.
        load(mobile: true);
        World.touch(World.finger(1, 1000, 600, TouchPhase.Began));
        World.touch(World.finger(1, 1015, 600, TouchPhase.Moved, 15, 0));
        Assert.Equal(15f, MobileControl.getRotAxis("X"));
        Assert.Equal(30f, player.GetComponent<PlayerController>().getYRot(), 3);
    }

    [Fact]
    public void controlPadWalksAndRunsAndTheJumpButtonJumps()
    {
        load(mobile: true);
        // Finger 0 at (135, 250) is on the pad straight ahead of its centre: full forward and no
        // sideways input.
        World.touch(World.finger(0, 135, 250, TouchPhase.Began));
        World.touch(World.finger(0, 135, 250, TouchPhase.Stationary));
        Assert.Equal(1f, MobileControl.getTransAxis("Vertical"));
        Assert.Equal(0f, MobileControl.getTransAxis("Horizontal"));
        World.frames(9);
        Assert.Equal(1f, player.position.z, 3);
        Assert.False(MobileControl.getRun());
        // Lifting the finger and touching the pad again turns run on, and ten frames then add 2
        // units; lifting once more turns it off.
        World.touch(World.finger(0, 135, 250, TouchPhase.Ended));
        World.touch(World.finger(0, 135, 250, TouchPhase.Began));
        Assert.True(MobileControl.getRun());
        float z = player.position.z;
        World.frames(10);
        Assert.Equal(z + 2, player.position.z, 3);
        World.touch(World.finger(0, 135, 250, TouchPhase.Ended));
        Assert.False(MobileControl.getRun());
        // Touches persist between frames, so the list is emptied before and after the tap at
        // (1800, 150) and only one frame sees the jump button.
        Host.touches = new Touch[0];
        World.touch(World.finger(2, 1800, 150, TouchPhase.Began));
        Host.touches = new Touch[0];
        // This is the same extra Update used for the keyboard jump.
        controller.SendMessage("Update");
        World.frames(10);
        Assert.True(player.position.y > 2);
        // The jump flag is cleared once it has been used.
        Assert.False(MobileControl.getButtonInput("Jump"));
    }

    [Fact]
    public void padDeadZoneGivesNoInputAndButtonFlagsStaySetUntilUnset()
    {
        load(mobile: true);
        // (160, 140) is in the pad's dead zone and gives no input. (100, 170) gives -1 sideways
        // and 1 forward. Moving back, or lifting every finger, returns both axes to 0.
        World.touch(World.finger(0, 160, 140, TouchPhase.Began));
        Assert.Equal(0f, MobileControl.getTransAxis("Horizontal"));
        World.touch(World.finger(0, 100, 170, TouchPhase.Moved));
        Assert.Equal(-1f, MobileControl.getTransAxis("Horizontal"));
        Assert.Equal(1f, MobileControl.getTransAxis("Vertical"));
        World.touch(World.finger(0, 160, 140, TouchPhase.Moved));
        Assert.Equal(0f, MobileControl.getTransAxis("Horizontal"));
        Assert.Equal(0f, MobileControl.getTransAxis("Vertical"));
        World.touch();
        Assert.Equal(0f, MobileControl.getTransAxis("Horizontal"));
        // A tap at (1500, 300) sets the Barricade flag, which stays set after the finger lifts and
        // five frames pass, until unsetBarricade clears it.
        World.touch(World.finger(1, 1500, 300, TouchPhase.Began));
        World.touch();
        World.frames(5);
        Assert.True(MobileControl.getButtonInput("Barricade"));
        MobileControl.unsetBarricade();
        Assert.False(MobileControl.getButtonInput("Barricade"));
    }

    [Fact]
    public void viewDoubleTapFiresAndTwoFingersZoom()
    {
        load(mobile: true);
        // Two taps on the same spot start firing, and lifting the finger stops it.
        World.touch(World.finger(1, 1000, 600, TouchPhase.Began));
        World.touch(World.finger(1, 1000, 600, TouchPhase.Ended));
        World.touch(World.finger(1, 1000, 600, TouchPhase.Began));
        Assert.True(MobileControl.getFire());
        World.touch(World.finger(1, 1000, 600, TouchPhase.Ended));
        Assert.False(MobileControl.getFire());
        World.touch(World.finger(1, 1000, 600, TouchPhase.Began));
        World.touch(World.finger(1, 1000, 600, TouchPhase.Ended));
        World.touch(World.finger(1, 1000, 600, TouchPhase.Began));
        Assert.True(MobileControl.getFire());
        // A second finger landing, followed by the first one lifting, stops the fire.
        World.touch(World.finger(1, 1000, 600, TouchPhase.Stationary), World.finger(3, 1200, 600, TouchPhase.Began));
        World.touch(World.finger(1, 1000, 600, TouchPhase.Ended), World.finger(3, 1200, 600, TouchPhase.Stationary));
        Assert.False(MobileControl.getFire());
        // Fingers 200 apart moving outward turn zoom on. Moving inward by 5 each keeps it on, but
        // moving inward by 20 each turns it off.
        World.touch(World.finger(1, 900, 600, TouchPhase.Moved, -20, 0), World.finger(2, 1100, 600, TouchPhase.Moved, 20, 0));
        Assert.True(MobileControl.getZoom());
        World.touch(World.finger(1, 920, 600, TouchPhase.Moved, 5, 0), World.finger(2, 1080, 600, TouchPhase.Moved, -5, 0));
        Assert.True(MobileControl.getZoom());
        World.touch(World.finger(1, 940, 600, TouchPhase.Moved, 20, 0), World.finger(2, 1060, 600, TouchPhase.Moved, -20, 0));
        Assert.False(MobileControl.getZoom());
    }
}
