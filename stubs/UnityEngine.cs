// A stand-in for the Unity engine, which does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 left => new Vector3(-1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion { }

public enum ForceMode2D { Impulse }

public static class Time
{
    /// <summary>
    /// Fixed at one sixtieth of a second in this stub, unlike Unity, where it is the length of the
    /// last frame.
    /// </summary>
    public static float deltaTime => 1f / 60;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Input
{
    public static readonly HashSet<string> pressed = new();
    public static bool GetKeyDown(string name) => pressed.Contains(name);
}

public class Object
{
    public string name;

    public static void Destroy(GameObject obj)
    {
        // Removes the object at once in this stub, unlike Unity, which destroys it after the
        // current frame's updates.
        Engine.objects.Remove(obj);
        obj.transform.children.ForEach(child => Destroy(child.gameObject));
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = Copy(original, null);
        // Activates the copy even when the original is inactive, unlike Unity, where a copy keeps
        // the original's active state.
        copy.SetActive(true);
        copy.transform.position = position;
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name, parent) { tag = original.tag };
        copy.SetActive(original.activeSelf);
        copy.transform.localPosition = original.transform.localPosition;
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            foreach (var field in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(clone) is IList list)
                {
                    field.SetValue(clone, list is Array array ? array.Clone() : Activator.CreateInstance(field.FieldType, list));
                }
            }
            copy.components.Add(clone);
        }
        original.transform.children.ForEach(child => Copy(child.gameObject, copy.transform));
        return copy;
    }
}

public class GameObject : Object
{
    /// <summary>
    /// Any string can be assigned as a tag in this stub, unlike Unity, which throws for a tag that
    /// is not defined.
    /// </summary>
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name, Transform parent = null)
    {
        this.name = name;
        transform = new Transform { gameObject = this, parent = parent };
        parent?.children.Add(transform);
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion rotation;
    public Transform parent;
    internal readonly List<Transform> children = new();

    public Vector3 position
    {
        // Only adds positions, ignoring the parent's rotation and scale, unlike Unity.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public Transform GetChild(int index) => children[index];
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool flipX;
}

public class Animator : Behaviour
{
    // The triggers set, in order, in place of playing animations.
    public List<string> triggers = new();
    public void SetTrigger(string name) => triggers.Add(name);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force, ForceMode2D mode)
    {
        velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); // an impulse, mass 1
    }
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 offset, size;
    internal float x => transform.position.x + offset.x;
    internal float y => transform.position.y + offset.y;

    internal bool Touches(Collider2D other) =>
        Math.Abs(x - other.x) <= (size.x + other.size.x) / 2 && Math.Abs(y - other.y) <= (size.y + other.size.y) / 2;
}

public class Collision2D
{
    public GameObject gameObject;
}

// Runs the frames in place of the engine's loop.
public static class Engine
{
    public static readonly List<GameObject> objects = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static void Step()
    {
        foreach (var script in Active<MonoBehaviour>())
        {
            if (Live(script) && started.Add(script))
            {
                Send(script, "Start");
            }
            Send(script, "Update");
        }
        Input.pressed.Clear();

        var colliders = Active<Collider2D>();
        foreach (var body in Active<Rigidbody2D>())
        {
            body.velocity.y -= 9.81f * Time.deltaTime;
            body.transform.position += new Vector3(body.velocity.x, body.velocity.y) * Time.deltaTime;
            var own = body.GetComponent<Collider2D>();
            foreach (var other in colliders.Where(c => own != null && c != own && !c.isTrigger && own.Touches(c)))
            {
                var position = body.transform.position;
                body.transform.position = new Vector3(position.x, other.y + (other.size.y + own.size.y) / 2 - own.offset.y, position.z);
                body.velocity.y = 0;
            }
        }

        var touching = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(a.Touches).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in touching.Where(pair => !contacts.Contains(pair)))
        {
            Enter(a, b);
            Enter(b, a);
        }
        contacts = touching;
    }

    static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

    static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

    /// <summary>
    /// Sends contact messages even when neither object has a Rigidbody2D, unlike Unity, which needs
    /// one on at least one side.
    /// </summary>
    static void Enter(Collider2D own, Collider2D other)
    {
        bool trigger = own.isTrigger || other.isTrigger;
        foreach (var script in own.gameObject.components.OfType<MonoBehaviour>().ToList())
        {
            Send(script, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D { gameObject = other.gameObject });
        }
    }

    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        if (Live(script))
        {
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }
    }
}
