// A plain stand-in for the Unity engine, the game's host, which doesn't run here: only the members
// that the scripts call. Engine is the stand-in's own entry, no Unity API: it runs frames and ends play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public string name { get; set; }

    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;

    /// <summary>
    /// A zero delay kills the object at once here, while Unity delays destruction until after the
    /// current Update loop.
    /// </summary>
    public static void Destroy(Object obj, float t = 0)
    {
        if (t > 0) Engine.later.Add((obj, Time.time + t));
        else obj.Kill();
    }

    internal virtual void Kill() => destroyed = true;
    public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    /// <summary>
    /// The rotation is ignored here, while Unity gives the copy that rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.Copy(position);
    public static T FindObjectOfType<T>() where T : Object => Engine.Active().OfType<T>().FirstOrDefault();
}

public sealed class GameObject : Object
{
    internal List<Component> components = new();
    internal bool kept;
    public bool activeSelf { get; private set; } = true;

    public GameObject()
    {
        Engine.objects.Add(this);
        AddComponent<Transform>();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        components.Add(c);
        if (activeSelf && c is Behaviour b) Wake(b);
        return c;
    }

    // Awake once, then OnEnable, unless Awake deactivated or destroyed the object.
    void Wake(Behaviour b)
    {
        if (!b.awoken)
        {
            b.awoken = true;
            b.Send("Awake");
        }
        if (activeSelf && b.enabled) b.Send("OnEnable");
    }

    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        activeSelf = value;
        foreach (var b in components.OfType<Behaviour>().ToList())
            if (activeSelf != value) break;
            else if (value) Wake(b);
            else if (b.awoken && b.enabled) b.Send("OnDisable");
    }

    /// <summary>
    /// No OnDestroy is sent here, while Unity sends OnDestroy to the destroyed object's scripts.
    /// </summary>
    internal override void Kill()
    {
        SetActive(false);
        foreach (var c in components) c.destroyed = true;
        destroyed = true;
        Engine.objects.Remove(this);
    }

    // The copy stands for a prefab asset's, so it is active.
    internal GameObject Copy(Vector3 position)
    {
        var copy = new GameObject { name = name, activeSelf = false };
        copy.components = components.Select(c => c.CloneFor(copy)).ToList();
        copy.GetComponent<Transform>().position = position;
        copy.SetActive(true);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CloneFor(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        if (c is Behaviour b) b.awoken = b.started = false;
        return c;
    }
}

public class Transform : Component
{
    public Vector3 position;
}

public class Behaviour : Component
{
    /// <summary>
    /// A plain field here: setting it sends no OnEnable or OnDisable, while Unity's enabled
    /// property does.
    /// </summary>
    public bool enabled = true;
    internal bool awoken, started;

    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class ScriptableObject : Object { }
public class AudioClip : Object { }
public class Sprite : Object { }

// The sound device's stand-in writes what it plays.
public class AudioSource : Behaviour
{
    public float pitch = 1;
    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip.name} at pitch {pitch:0.00}");
}

public class ParticleSystem : Component
{
    public MainModule main;
    public struct MainModule { public float duration; }
}

public struct Vector3 { public float x, y, z; }

public struct Quaternion
{
    /// <summary>
    /// The default here is all zeros, while Unity's identity has w equal to 1.
    /// </summary>
    public static Quaternion identity => default;
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

public static class Mathf
{
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Random
{
    static readonly System.Random random = new();
    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum KeyCode { Space = 32 }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
}

public class CreateAssetMenuAttribute : Attribute { public string menuName; }
public class SerializeField : Attribute { }

public class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored here, so AddComponent adds no required component, while Unity adds it
    /// automatically.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
}

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    public static Action<string> buildScene;
    internal static KeyCode[] keys = { };
    internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new();
    internal static readonly List<(Object obj, float due)> later = new();

    // One frame: Start once before the first Update, Update, due coroutines, due Destroys.
    public static void Frame(float deltaTime, params KeyCode[] pressed)
    {
        keys = pressed;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        foreach (var b in Live().Where(b => !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        foreach (var b in Live().Where(b => b.started)) b.Send("Update");
        foreach (var r in routines.Where(r => r.due <= Time.time).ToList())
        {
            routines.Remove(r);
            if (r.owner && r.owner.gameObject.activeSelf) Step(r.owner, r.routine);
        }
        foreach (var l in later.Where(l => l.due <= Time.time).ToList())
        {
            later.Remove(l);
            l.obj.Kill();
        }
    }

    internal static IEnumerable<Component> Active() => objects.Where(g => g.activeSelf).SelectMany(g => g.components);
    static List<MonoBehaviour> Live() => Active().OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList();

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Ends play: everything destroyed and time back to 0, so each run starts clean.
    public static void EndPlay()
    {
        foreach (var g in objects.ToList()) g.Kill();
        routines.Clear();
        later.Clear();
        Time.time = 0;
        SceneManagement.SceneManager.active = default;
    }
}
