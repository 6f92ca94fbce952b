// The start: does Unity's part as host. Loads scene 0, draws the gizmos once, then runs a frame for
// each line of standard input with the controls that the line names held.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static GameObject player;

    /// <summary>
    /// Load has to come first, because DrawGizmos and Run reach scripts only through Host.objects,
    /// and Run reads player. Input ends when ReadLine returns null, and an empty line still runs
    /// one frame with nothing held.
    /// </summary>
    public static void Main()
    {
        Load();
        Host.DrawGizmos();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // Sets the build settings and loads scene 0.
    public static void Load()
    {
        Host.builds = new Action[] { BuildScene0 };
        Host.Load(0);
    }

    // Runs a frame, or as many as a number first says, holding the controls that the line names,
    // and prints the player after each.
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int count = 0;
        // Only the first word can be a count, so "3 right" runs three frames, while "right 3"
        // reports 3 as unknown. A count of zero or below runs no frames, since the loop needs
        // frame > 0.
        bool counted = words.Length > 0 && int.TryParse(words[0], out count);
        float horizontal = 0, vertical = 0;
        var buttons = new List<string>();
        foreach (string word in words.Skip(counted ? 1 : 0))
        {
            switch (word)
            {
                case "left": horizontal = -1; break;
                case "right": horizontal = 1; break;
                case "up": vertical = 1; break;
                case "down": vertical = -1; break;
                case "jump": buttons.Add("Jump"); break;
                case "fire": buttons.Add("Fire1"); break;
                default: Console.Error.WriteLine($"unknown word: {word}"); break;
            }
        }
        for (int frame = counted ? count : 1; frame > 0; frame--)
        {
            // Hold is called again each frame because Input compares with the set held before.
            // Over "3 jump", after a line that held no jump, GetButtonDown("Jump") is true on the
            // first frame only.
            Input.Hold(horizontal, vertical, buttons.ToArray());
            Host.Frame();
            // Components are read after Frame, since a scene load inside it replaces player
            // through BuildScene0, and the output then shows the new player.
            var animator = player.GetComponent<Animator>();
            Console.WriteLine($"t {Time.time:F2} position {(Vector2)player.transform.position} velocity {player.GetComponent<Rigidbody2D>().velocity}"
                + $" flipX {player.GetComponent<SpriteRenderer>().flipX} speed {animator.GetFloat("speed")} isjumping {animator.GetBool("isjumping")} objects {Host.objects.Count}");
        }
    }

    // Scene 0 as the Unity scene holds it; private serialized fields are set by reflection, as
    // Unity's loader does.
    static void BuildScene0()
    {
        player = At("Player", 0, 1);
        player.tag = "Player";
        var controller = player.AddComponent<NewBehaviourScript>();
        controller.animator = player.AddComponent<Animator>();
        controller.jumppower = 10;
        controller.jumpholdpower = 8;
        controller.coyotejumptime = 0.1f;
        controller.jumpstarttime = 0.25f;
        controller.bufferjumptime = 0.1f;
        controller.acceleration = 2;
        controller.speedmax = 8;
        controller.boxsize = new Vector2(0.8f, 0.1f);
        controller.castdistance = 0.5f;
        // Only bit 6 is set, matching ground.layer below. BoxCast tests layerMask & 1 << layer, so
        // changing one without the other leaves the cast finding no ground.
        controller.groundlayer = 1 << 6;
        // Its default 1 by 1 box, starting at y 1, rests at y 0.5 on the ground's top at 0, which
        // is the height the tests expect after landing.
        player.AddComponent<BoxCollider2D>();
        Serialize(controller, "body", player.AddComponent<Rigidbody2D>());
        Serialize(controller, "spriteRenderer", player.AddComponent<SpriteRenderer>());
        // ParticleSystem.Play prints its game object's name, so these names are what the printed
        // output and the tests show.
        Serialize(controller, "boostparticles", new GameObject("Boost particles").AddComponent<ParticleSystem>());
        Serialize(controller, "dustparticles", new GameObject("Dust").AddComponent<ParticleSystem>());
        // Three sources are added to the player, and GetComponent<AudioSource> returns this first
        // one, the Boost source.
        Serialize(controller, "Boostsfx", Source(player, "Boost", 1));
        Serialize(controller, "Walkingsfx0", Source(player, "Step0", 0.25f));
        Serialize(controller, "Walkingsfx1", Source(player, "Step1", 0.25f));
        Serialize(controller, "SoundObject", new GameObject("Sound object").AddComponent<AudioSource>());
        for (int i = 0; i < 4; i++)
        {
            Serialize(controller, "Landingnoise" + i, new AudioClip("Landing" + i, 0.3f));
        }

        GameObject ground = At("Ground", 0, -0.5f);
        ground.layer = 6;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);

        // The zone spans y -11 to -9. As a trigger it never pushes bodies out, and Physics2D.Step
        // sends OnTriggerEnter2D to both objects when a body enters.
        var zone = At("Kill zone", 0, -10).AddComponent<BoxCollider2D>();
        zone.size = new Vector2(100, 2);
        zone.isTrigger = true;
        zone.gameObject.AddComponent<Kill>().scene = 0;

        Serialize(new GameObject("SoundManager").AddComponent<SoundManager>(), "soundfxobject", new GameObject("Sound fx object").AddComponent<AudioSource>());
    }

    static GameObject At(string name, float x, float y)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    static AudioSource Source(GameObject on, string clip, float length)
    {
        var source = on.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    /// <summary>
    /// Only non-public instance fields are found. A name matching none makes GetField return null,
    /// and the call then throws a NullReferenceException.
    /// </summary>
    static void Serialize(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
