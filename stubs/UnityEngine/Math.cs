// A plain stand-in for Unity: vectors, maths, random numbers, time and the application.
namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// Any index but 0 means y in this stub; Unity throws for indices other than 0 and 1.
    /// </summary>
    public float this[int axis]
    {
        get => axis == 0 ? x : y;
        set
        {
            if (axis == 0) x = value; else y = value;
        }
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public static readonly Quaternion identity = new Quaternion();
}

public static class Mathf
{
    public static float Abs(float f) => System.Math.Abs(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    // From min up to max, max excluded.
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here; in Unity it is each frame's measured length.
    /// </summary>
    public static float deltaTime => 0.02f;
    // Game time at the end of the frame running now; the host adds deltaTime as a frame begins.
    public static float time { get; internal set; }
}

public static class Application
{
    public static int targetFrameRate;
}
