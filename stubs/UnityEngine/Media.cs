// A plain stand-in for Unity: sprites, the animator, audio, particles and gizmos; what plays or is
// drawn is printed on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class SpriteRenderer : Component
{
    public bool flipX;
}

public class Animator : Behaviour
{
    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetFloat(string name, float value) => parameters[name] = value;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;
    public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
}

public class AudioClip : Object
{
    public readonly float length;

    public AudioClip(string name, float length)
    {
        this.name = name;
        this.length = length;
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1, pitch = 1;
    float end = float.NegativeInfinity;

    // True from Play until the clip's length has passed, unless stopped or destroyed.
    public bool isPlaying => this && Time.time < end;

    public void Play()
    {
        end = Time.time + clip.length;
        Console.WriteLine($"sound {clip.name}");
    }

    public void Stop() => end = float.NegativeInfinity;
}

public class ParticleSystem : Component
{
    public void Play() => Console.WriteLine($"particles {gameObject.name}");
}

public static class Gizmos
{
    public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"wire cube at {center} size {size}");
}
