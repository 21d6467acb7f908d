// Stands in for the Unity engine: objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    // As in the engine, a destroyed object equals null.
    public static bool operator ==(Object a, Object b)
    {
        return (a is null || a.destroyed) && (b is null || b.destroyed) || ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    public override bool Equals(object o) => base.Equals(o);

    public override int GetHashCode() => base.GetHashCode();

    public static void Destroy(Object obj, float t = 0f)
    {
        Engine.destroys.Add((Time.frameCount + (int)Math.Round(t / Time.deltaTime), () => Engine.Kill(obj)));
    }

    public static T[] FindObjectsOfType<T>()
    {
        return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

    // Copies public fields; references to parts of the original point at the copy's parts.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var map = new Dictionary<Object, Object>();
        GameObject copy = Clone(original, map);
        foreach (var pair in map)
        {
            foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(pair.Key);
                f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object m) ? m : v);
            }
        }
        copy.transform.SetParent(parent, false);
        Engine.Wake(copy);
        return copy;
    }

    static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(original.name) { active = original.active };
        map[original] = copy;
        map[original.transform] = copy.transform;
        foreach (Component c in original.components.Skip(1))
            map[c] = copy.Attach(c.GetType());
        foreach (Transform child in original.transform.children)
            Clone(child.gameObject, map).transform.SetParent(copy.transform, false);
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal bool active = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)Attach(typeof(Transform));
        Engine.objects.Add(this);
    }

    public Transform transform { get; }

    public bool activeSelf => active;

    public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

    /// <summary>
    /// Unlike Unity, this calls no OnEnable or OnDisable; it only wakes components that have not
    /// yet been awoken.
    /// </summary>
    public void SetActive(bool value)
    {
        active = value;
        Engine.Wake(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component
    {
        var c = (T)Attach(typeof(T));
        Engine.Wake(this);
        return c;
    }

    internal Component Attach(Type type)
    {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    internal bool awoken;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component
{
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    internal readonly List<Transform> children = new();

    public Transform parent { get; private set; }

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        Vector3 p = position;
        Quaternion r = rotation;
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
        if (worldPositionStays)
        {
            position = p;
            rotation = r;
        }
    }

    public Vector3 position
    {
        // Parent scale is left out here. Unity's world position also applies each parent's
        // localScale.
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 eulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation = Quaternion.Euler(value);
    }

    public Vector3 up => rotation * Vector3.up;

    public void Translate(Vector3 translation) => position += rotation * translation;

    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
        localRotation = localRotation * Quaternion.Euler(new Vector3(xAngle, yAngle, zAngle));
    }
}
