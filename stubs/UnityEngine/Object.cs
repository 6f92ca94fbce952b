// A plain stand-in for Unity: objects, game objects and their components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static implicit operator bool(Object o) => Alive(o);
    // As in Unity, a destroyed object equals null.
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);

    // Copies the original's game object with shallow copies of its components, places it, adds
    // it to the scene, wakes it and returns the copy of the original.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject from = original as GameObject ?? (original as Component).gameObject;
        var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
        copy.transform.position = position;
        Object result = copy;
        foreach (Component part in from.components.Skip(1))
        {
            var clone = (Component)part.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
            if (ReferenceEquals(part, original))
            {
                result = clone;
            }
        }
        Host.Send(new[] { copy }, "Awake");
        return (T)result;
    }

    // Removes a game object or component t seconds of game time later; anything else is marked
    // destroyed at once.
    public static void Destroy(Object obj, float t = 0)
    {
        if (obj is GameObject || obj is Component)
        {
            Host.destroys.Add((Time.time + t, obj));
        }
        else
        {
            obj.destroyed = true;
        }
    }

    internal static void Remove(Object obj)
    {
        obj.destroyed = true;
        if (obj is Component part)
        {
            part.gameObject.components.Remove(part);
        }
        else if (obj is GameObject gameObject)
        {
            Host.objects.Remove(gameObject);
            gameObject.components.ForEach(c => c.destroyed = true);
        }
    }
}

public class ScriptableObject : Object { }

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal readonly List<Component> components = new List<Component>();

    // Joins the scene; its first component is its transform.
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var part = new T { gameObject = this, name = name };
        components.Add(part);
        return part;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 up => new Vector3(0, 1, 0);
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute { }
