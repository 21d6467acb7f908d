// Stands in for the Unity engine: math, input, time, assets and the UI slider.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 one => new Vector3(1f, 1f, 1f);
    public static Vector3 up => new Vector3(0f, 1f, 0f);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

    public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
    {
        N.Vector3 a = N.Vector3.Normalize(current), b = N.Vector3.Normalize(target), side = N.Vector3.Normalize(b - a * N.Vector3.Dot(a, b));
        float from = ((N.Vector3)current).Length(), to = ((N.Vector3)target).Length();
        N.Vector3 turned = MathF.Acos(Math.Clamp(N.Vector3.Dot(a, b), -1f, 1f)) <= maxRadiansDelta ? b : a * MathF.Cos(maxRadiansDelta) + side * MathF.Sin(maxRadiansDelta);
        return turned * (from + Math.Clamp(to - from, -maxMagnitudeDelta, maxMagnitudeDelta));
    }

    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    const float Deg = MathF.PI / 180f;
    N.Quaternion q;

    Quaternion(N.Quaternion q)
    {
        this.q = q;
    }

    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

    // Turns z degrees about Z, then x about X, then y about Y.
    public static Quaternion Euler(Vector3 euler) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * Deg, euler.x * Deg, euler.z * Deg));

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);

    public static Quaternion LookRotation(Vector3 forward)
    {
        N.Vector3 z = N.Vector3.Normalize(forward), x = N.Vector3.Cross(N.Vector3.UnitY, z);
        x = x.LengthSquared() < 1e-10f ? N.Vector3.UnitX : N.Vector3.Normalize(x);
        N.Vector3 y = N.Vector3.Cross(z, x);
        return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0f, y.X, y.Y, y.Z, 0f, z.X, z.Y, z.Z, 0f, 0f, 0f, 0f, 1f)));
    }

    public Vector3 eulerAngles
    {
        get
        {
            float sx = -2f * (q.Y * q.Z - q.W * q.X);
            float ry = MathF.Atan2(2f * (q.X * q.Z + q.W * q.Y), 1f - 2f * (q.X * q.X + q.Y * q.Y));
            float rz = MathF.Atan2(2f * (q.X * q.Y + q.W * q.Z), 1f - 2f * (q.X * q.X + q.Z * q.Z));
            return new Vector3(Wrap(MathF.Asin(Math.Clamp(sx, -1f, 1f))), Wrap(ry), Wrap(rz));
        }
    }

    static float Wrap(float radians) => (radians / Deg % 360f + 360f) % 360f;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    static System.Random random = new System.Random();

    public static void InitState(int seed) => random = new System.Random(seed);

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(16777217) / 16777216f;
}

// Returns what the host has set; pressed and released buttons hold for one frame.
public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> pressed = new(), released = new();

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;

    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

    public static bool GetButtonUp(string buttonName) => released.Contains(buttonName);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here, while Unity's deltaTime is the measured length of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static int frameCount { get; internal set; }
}

public enum CursorLockMode
{
    None,
    Locked,
    Confined
}

public static class Cursor
{
    public static bool visible = true;
    public static CursorLockMode lockState;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class TooltipAttribute : Attribute
{
    public TooltipAttribute(string tooltip)
    {
    }
}

public class Material : Object
{
}

public class Renderer : Component
{
    /// <summary>
    /// A plain field here. Unity's material getter hands back a per-renderer copy of the shared
    /// material.
    /// </summary>
    public Material material;
}

public class AudioSource : Behaviour
{
}

public class AudioClip : Object
{
}
