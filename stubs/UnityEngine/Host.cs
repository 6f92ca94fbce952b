// A plain stand-in for Unity: the host's side (the scene, build settings, scene loading, the frame)
// and the input that the host sets before each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    // The build settings: the builder of each scene, by build index.
    public static Action[] builds;
    internal static readonly List<(float due, Object obj)> destroys = new List<(float, Object)>();
    internal static int? sceneAskedFor;

    internal static List<T> Components<T>(IEnumerable<GameObject> from) => from.SelectMany(o => o.components.OfType<T>()).ToList();

    // Calls the named method, private or not, where the script has one.
    static void Call(MonoBehaviour script, string method, object[] args) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

    internal static void Send(IEnumerable<GameObject> from, string method, params object[] args)
    {
        foreach (MonoBehaviour script in Components<MonoBehaviour>(from))
        {
            Call(script, method, args);
        }
    }

    // Destroys every object, runs the scene's builder, then wakes every MonoBehaviour.
    public static void Load(int buildIndex)
    {
        objects.ToList().ForEach(Object.Remove);
        destroys.Clear();
        sceneAskedFor = null;
        builds[buildIndex]();
        Send(objects, "Awake");
    }

    public static void DrawGizmos() => Send(objects, "OnDrawGizmos");

    // One frame of deltaTime: Start where not yet called, FixedUpdate, a physics step, Update,
    // the destroys that are due, and a scene load that was asked for.
    public static void Frame()
    {
        Time.time += Time.deltaTime;
        foreach (MonoBehaviour script in Components<MonoBehaviour>(objects).Where(s => !s.started))
        {
            script.started = true;
            Call(script, "Start", null);
        }
        Send(objects, "FixedUpdate");
        Physics2D.Step();
        Send(objects, "Update");
        foreach (var due in destroys.Where(d => d.due <= Time.time).ToArray())
        {
            destroys.Remove(due);
            Object.Remove(due.obj);
        }
        if (sceneAskedFor is int buildIndex)
        {
            Load(buildIndex);
        }
    }
}

public static class Input
{
    static HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();
    static float horizontal, vertical;

    // The host's side: what is held during the next frame.
    public static void Hold(float horizontal, float vertical, params string[] buttons)
    {
        heldBefore = held;
        held = new HashSet<string>(buttons);
        Input.horizontal = horizontal;
        Input.vertical = vertical;
    }

    public static bool GetButton(string button) => held.Contains(button);
    public static bool GetButtonDown(string button) => held.Contains(button) && !heldBefore.Contains(button);
    public static bool GetButtonUp(string button) => !held.Contains(button) && heldBefore.Contains(button);
    public static float GetAxisRaw(string axis) => axis == "Horizontal" ? horizontal : axis == "Vertical" ? vertical : 0;
}
