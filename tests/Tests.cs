/*
 * Tests drive the example through Program.Run as lines of standard input would, capture what it
 * prints, and check the player's body, position and animator. Host, Input, Time and Program.player
 * are static, so parallel runs are turned off and each InScene test starts from a fresh Load; Load
 * does not reset Time.time, which keeps counting across tests. NewControlsTests stands apart and
 * checks the wrapper over an action asset with no actions.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts in the example's scene 0, the player landed and nothing held; runs lines of its input.
public abstract class InScene
{
    protected InScene()
    {
        Program.Load();
        // Thirty idle frames let the player fall from y 1 onto the ground and leave Input holding
        // nothing, so a test's first press counts as a button down.
        Run("30");
    }

    protected static Rigidbody2D Body => Program.player.GetComponent<Rigidbody2D>();
    protected static float Y => Program.player.transform.position.y;
    protected static bool Airborne => Program.player.GetComponent<Animator>().GetBool("isjumping");

    /// <summary>
    /// Returns only what is written to standard output meanwhile; unknown words go to standard
    /// error and are not captured.
    /// </summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        return printed.ToString();
    }

    protected static string Run(string line) => Printed(() => Program.Run(line));

    // Runs the line a frame at a time until done, at most 300 frames.
    protected static string RunUntil(string line, Func<bool> done)
    {
        string printed = "";
        // The condition is checked before each run, so one already true runs nothing. Reaching the
        // 300 cap does not fail, so callers assert afterwards.
        for (int frame = 0; frame < 300 && !done(); frame++)
        {
            printed += Run(line);
        }
        return printed;
    }
}

public class PlayerTests : InScene
{
    [Fact]
    public void RunsAtSpeedmaxFacingItsWay()
    {
        Assert.Contains("particles Dust", Run("right"));
        Assert.Equal((8f, false, 1f), (Body.velocity.x, Program.player.GetComponent<SpriteRenderer>().flipX, Program.player.GetComponent<Animator>().GetFloat("speed")));
        Run("5 left");
        Assert.Equal((-8f, true), (Body.velocity.x, Program.player.GetComponent<SpriteRenderer>().flipX));
    }

    [Fact]
    public void TapLiftsAtJumppowerAndLands()
    {
        Assert.Contains("particles Dust", Run("jump"));
        Run("");
        // jumppower, less one step of gravity at the ground's scale 2
        Assert.Equal(10 - 9.81 * 2 * 0.02, Body.velocity.y, 0.001);
        Assert.True(Airborne);
        RunUntil("", () => !Airborne);
        Run("5");
        Assert.Equal(0.5, Y, 0.001);
    }

    [Fact]
    public void HoldingJumpGoesHigherThanATap()
    {
        Assert.True(Peak(12) > Peak(1) + 0.5f);
    }

    static float Peak(int framesHeld)
    {
        float peak = 0;
        for (int frame = 0; frame < 100; frame++)
        {
            Run(frame < framesHeld ? "jump" : "");
            peak = Math.Max(peak, Y);
        }
        return peak;
    }

    [Fact]
    public void PressJustBeforeLandingJumpsOnLanding()
    {
        Run("jump");
        // The player falls until just below 1.5 on the way down, then presses once, and the test
        // expects a rise above 9 on landing, near jumppower 10.
        RunUntil("", () => Body.velocity.y < 0 && Y < 1.5f);
        Run("jump");
        RunUntil("", () => Body.velocity.y > 0);
        Assert.True(Body.velocity.y > 9);
    }

    [Fact]
    public void PressWithinCoyoteTimeAfterTheEdgeJumps()
    {
        // Running right leaves the ground past its edge at x 10, and the press comes one frame
        // after the player is airborne.
        RunUntil("right", () => Airborne);
        Run("right jump");
        Run("right");
        Assert.True(Body.velocity.y > 5);
    }

    [Fact]
    public void PressLaterInTheAirDoesNothing()
    {
        Run("jump");
        // Ten idle frames later the player is well into the air, and a press then leaves the
        // vertical velocity still decreasing.
        Run("10");
        float before = Body.velocity.y;
        Run("jump");
        Run("");
        Assert.True(Body.velocity.y < before);
    }

    [Fact]
    public void GravityScalesOnTheGroundRisingAndFallingAndCapsTheFall()
    {
        Assert.Equal(2, Body.gravityScale);
        Run("jump");
        Run("2");
        Assert.Equal(1.5f, Body.gravityScale);
        RunUntil("right", () => Y < -5);
        Assert.Equal((3.2f, -16f), (Body.gravityScale, Body.velocity.y));
    }

    [Theory]
    [InlineData("right", 6, 0)]
    [InlineData("left", -6, 0)]
    [InlineData("up", 0, 6)]
    [InlineData("down", 0, -6)]
    [InlineData("", 0, 6)]
    public void FireInTheAirBoostsUntilReleased(string direction, float x, float y)
    {
        Run("12 jump");
        // Twelve frames of jump get the player airborne. Three frames of fire then set a velocity
        // of 6 along the held direction, or straight up when none is held.
        string printed = Run("3 fire " + direction);
        Assert.Equal(x, Body.velocity.x, 0.001);
        // less one step of gravity
        Assert.Equal(y, Body.velocity.y, 0.7);
        Assert.Contains("sound Boost", printed);
        Assert.Contains("particles Boost particles", printed);
        Run(direction);
        Assert.False(Program.player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void BoostIsRefusedOnTheGroundAndOnceSpentUntilLanding()
    {
        Assert.DoesNotContain("Boost", Run("5 fire up"));
        Run("12 jump");
        // Split gives one more piece than there are matches, so Length - 1 counts the boost
        // particle lines over the 40 frames.
        Assert.InRange(Run("40 fire right").Split("particles Boost").Length - 1, 24, 26);
        RunUntil("", () => !Airborne);
        Run("12 jump");
        Assert.Contains("particles Boost", Run("2 fire"));
    }

    [Fact]
    public void LandingPlaysALandingClipOnACopyGoneAfterIt()
    {
        Run("jump");
        // BuildScene0 creates eight objects (Player, Boost particles, Dust, Sound object, Ground,
        // Kill zone, SoundManager and Sound fx object), so the test waits for a ninth, the landing
        // clip's copy.
        Assert.Matches("sound Landing[0-3]", RunUntil("", () => Host.objects.Count > 8));
        AudioSource copy = Host.objects.Last().GetComponent<AudioSource>();
        Assert.Equal(("Sound object(Clone)", true), (copy.gameObject.name, copy.isPlaying));
        // Sixteen frames at 0.02 seconds each pass the clip's 0.3 seconds, after which the copy is
        // destroyed and equals null under Object's ==.
        Run("16");
        Assert.True(copy == null && Host.objects.Count == 8);
    }

    [Fact]
    public void StepsPlayWhileGroundedAndMoving()
    {
        Assert.DoesNotContain("sound Step", Run("5"));
        Assert.Matches("sound Step[01]", Run("right"));
    }

    [Fact]
    public void GizmoDrawsTheGroundCheckBox()
    {
        Run("right");
        // After one frame of right at speed 8, the player has moved 8 × 0.02 = 0.16, and the
        // cube's size is boxsize.
        Assert.Equal("wire cube at (0.16, 0.00, 0.00) size (0.80, 0.10, 0.00)", Printed(Host.DrawGizmos).Trim());
    }
}

public class SceneTests : InScene
{
    [Fact]
    public void PlayerInTheKillZoneReloadsTheSceneAndItsSoundManager()
    {
        GameObject player = Program.player;
        SoundManager manager = SoundManager.instance;
        Assert.Contains("scene 0", RunUntil("right", () => Program.player != player));
        Assert.Equal((0f, 1f), (Program.player.transform.position.x, Y));
        Assert.True(player == null && manager == null);
        Assert.Contains(SoundManager.instance.gameObject, Host.objects);
    }

    [Fact]
    public void OtherBodiesPassThroughTheKillZone()
    {
        var crate = new GameObject("Crate");
        // At x 15 the crate is past the ground's edge at 10, so it falls through the kill zone,
        // whose bottom is y -11, and no scene loads.
        crate.transform.position = new Vector3(15, 0, 0);
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<BoxCollider2D>();
        Assert.DoesNotContain("scene", RunUntil("", () => crate.transform.position.y < -12));
        Assert.True(crate.transform.position.y < -12);
    }

    [Fact]
    public void SoundManagerPlaysCopiesAndStopsTheBoost()
    {
        var clip = new AudioClip("Beep", 0.1f);
        Transform at = Program.player.transform;
        SoundManager.instance.Stopboostclip();
        SoundManager.instance.PlaySound(clip, at, 0.5f, 1.5f);
        AudioSource copy = Host.objects.Last().GetComponent<AudioSource>();
        Assert.Equal(("Sound fx object(Clone)", at.position, clip, 0.5f, 1.5f, true),
            (copy.gameObject.name, copy.transform.position, copy.clip, copy.volume, copy.pitch, copy.isPlaying));
        // Six frames pass the clip's 0.1 seconds, so the copy has been destroyed.
        Run("6");
        Assert.True(copy == null);
        SoundManager.instance.Boostsound(clip, at, 1, 1);
        copy = Host.objects.Last().GetComponent<AudioSource>();
        Assert.True(copy.isPlaying);
        // No frame runs after Boostsound, so Time.time is unchanged and only Stopboostclip can end
        // isPlaying here.
        SoundManager.instance.Stopboostclip();
        Assert.False(copy.isPlaying);
    }
}

public class NewControlsTests
{
    [Fact]
    public void WrapsAnAssetWithoutActions()
    {
        var controls = new NewControls();
        Assert.Equal("New Controls", controls.asset.name);
        Assert.Null(controls.FindAction("Jump"));
        Assert.Throws<ArgumentException>(() => controls.FindAction("Jump", true));
        Assert.Equal(-1, controls.FindBinding(new InputBinding { path = "<Keyboard>/space" }, out InputAction action));
        Assert.Null(action);
        Assert.Empty(controls);
        Assert.Empty(controls.controlSchemes);
        controls.Enable();
        Assert.True(controls.asset.enabled);
        controls.Disable();
        Assert.False(controls.asset.enabled);
        controls.Dispose();
        Assert.True(controls.asset == null);
    }
}
