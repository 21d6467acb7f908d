// Stands in for the Unity engine: the player loop, scene loading, physics and the animator.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The host's side: it gives a builder for each build index, loads a scene and calls Frame.
public static class Engine
{
    public static Action[] scenes;
    public static int scene = -1;
    internal static int next = -1;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(int at, Action act)> events = new(), destroys = new();
    static HashSet<(Collider, Collider)> touching = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();

    public static void Load(int index)
    {
        foreach (GameObject o in objects.ToArray())
            Kill(o);
        scene = index;
        scenes[index]();
    }

    /// <summary>
    /// Unity may run FixedUpdate zero or several times a frame, and it also calls Start, OnEnable
    /// and OnDestroy. This stub runs FixedUpdate exactly once per frame, before the physics step.
    /// It calls only Awake, FixedUpdate, Update, LateUpdate, the enter messages and animator
    /// events.
    /// </summary>
    public static void Frame()
    {
        Time.frameCount++;
        Call("FixedUpdate");
        Step();
        Call("Update");
        Call("LateUpdate");
        Run(events);
        Run(destroys);
        Input.pressed.Clear();
        Input.released.Clear();
        if (next >= 0)
        {
            int index = next;
            next = -1;
            Load(index);
        }
    }

    static void Call(string method)
    {
        foreach (GameObject o in objects.ToArray())
        {
            if (o.activeInHierarchy)
                Message(o, method, null);
        }
    }

    internal static void Message(GameObject o, string method, object arg)
    {
        foreach (Component c in o.components.ToArray())
            Send(c, method, arg);
    }

    // The scripts' lifecycle methods are private: they are called by name, as the engine does.
    static void Send(Component c, string method, object arg)
    {
        if (c.destroyed)
            return;
        var key = (c.GetType(), method);
        if (!methods.TryGetValue(key, out MethodInfo m))
            methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
    }

    internal static void Wake(GameObject o)
    {
        if (!o.activeInHierarchy)
            return;
        foreach (Component c in o.components.ToArray())
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake", null);
            }
        }
        foreach (Transform child in o.transform.children.ToArray())
            Wake(child.gameObject);
    }

    internal static void Kill(Object obj)
    {
        if (obj.destroyed)
            return;
        obj.destroyed = true;
        if (obj is Component c)
            c.gameObject.components.Remove(c);
        if (obj is GameObject o)
        {
            o.components.ForEach(k => k.destroyed = true);
            foreach (Transform child in o.transform.children.ToArray())
                Kill(child.gameObject);
            o.transform.SetParent(null, false);
            objects.Remove(o);
        }
    }

    static void Run(List<(int at, Action act)> list)
    {
        var due = list.FindAll(e => e.at <= Time.frameCount);
        list.RemoveAll(e => e.at <= Time.frameCount);
        due.ForEach(e => e.act());
    }

    /// <summary>
    /// Only BoxColliders collide here, as axis-aligned boxes that ignore rotation, and only enter
    /// messages are sent. Unity turns boxes with their transform, tests every collider shape and
    /// also sends Stay and Exit messages.
    /// </summary>
    static void Step()
    {
        foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
        {
            if (!rb.isKinematic)
            {
                if (rb.useGravity)
                    rb.velocity += Physics.gravity * Time.deltaTime;
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
        }
        BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < boxes.Length; i++)
        {
            for (int j = i + 1; j < boxes.Length; j++)
            {
                BoxCollider a = boxes[i], b = boxes[j];
                if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && a.Overlaps(b))
                {
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        Touch(a, b);
                }
            }
        }
        touching = now;
    }

    static void Touch(Collider a, Collider b)
    {
        if (a.isTrigger || b.isTrigger)
        {
            Message(a.gameObject, "OnTriggerEnter", b);
            Message(b.gameObject, "OnTriggerEnter", a);
        }
        else
        {
            Message(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
            Message(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
        }
    }
}

public static class Physics
{
    public static Vector3 gravity = new(0f, -9.81f, 0f);
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public bool isKinematic;
}

public class Collider : Component
{
    public bool isTrigger;
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    internal bool Overlaps(BoxCollider other)
    {
        Vector3 d = Middle() - other.Middle(), reach = Half() + other.Half();
        return Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y && Mathf.Abs(d.z) < reach.z;
    }

    Vector3 Middle() => transform.position + Vector3.Scale(transform.localScale, center);

    Vector3 Half()
    {
        Vector3 s = transform.localScale;
        return Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), size) * 0.5f;
    }
}

public class Collision
{
    public GameObject gameObject;
}

public class Animator : Behaviour
{
    // The clips' events: setting parameter to value calls method on this GameObject's scripts.
    public List<(string parameter, object value, string method, float delay)> events = new();
    readonly Dictionary<string, object> values = new();

    public void SetFloat(string name, float value) => Set(name, value);

    public void SetInteger(string name, int value) => Set(name, value);

    public void SetBool(string name, bool value) => Set(name, value);

    public void SetTrigger(string name) => Set(name, true);

    public float GetFloat(string name) => Get<float>(name);

    public int GetInteger(string name) => Get<int>(name);

    public bool GetBool(string name) => Get<bool>(name);

    T Get<T>(string name) => values.TryGetValue(name, out object v) ? (T)v : default;

    void Set(string name, object value)
    {
        values[name] = value;
        foreach (var e in events)
        {
            if (e.parameter == name && e.value.Equals(value))
            {
                int at = Time.frameCount + Math.Max(1, (int)Math.Round(e.delay / Time.deltaTime));
                Engine.events.Add((at, () =>
                {
                    if (!destroyed)
                        Engine.Message(gameObject, e.method, null);
                }));
            }
        }
    }
}
