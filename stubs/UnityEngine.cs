// A plain stand-in for Unity, which no registry serves: what the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public struct Quaternion { public static Quaternion identity; }
public struct LayerMask { public int value; public static implicit operator int(LayerMask mask) => mask.value; }
public static class Time { public static float timeScale = 1, deltaTime; }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public class WaitForSeconds(float seconds) { public float seconds = seconds; }
public class SpriteRenderer : Component { public bool flipX; }
public class Material { public Vector2 mainTextureOffset; }
public class MeshRenderer : Component { public Material material = new(); }
public class AudioSource : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class Rigidbody2D : Component { public Vector2 velocity; }

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public static class Input
{
    public static float horizontal;
    public static bool jump, jumpBefore;
    public static float GetAxisRaw(string axis) => horizontal;
    public static bool GetButtonDown(string button) => jump && !jumpBefore;
    public static bool GetButtonUp(string button) => !jump && jumpBefore;
}

public class Object
{
    /// <summary>
    /// Here this only tests for null, whereas Unity also gives false for a destroyed object.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
    /// <summary>
    /// Removal takes effect at once, whereas Unity destroys at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject o) => Engine.scene.Remove(o);
    public static void DontDestroyOnLoad(GameObject o) => o.kept = true;
    public static T FindObjectOfType<T>() => Engine.All<T>().FirstOrDefault();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Components are shallow MemberwiseClone copies, whereas Unity clones the object's whole
        // hierarchy.
        var copy = new GameObject(original.name, original.components.Select(c => (Component)c.MemberwiseClone()).ToArray())
            { tag = original.tag, transform = { position = position } };
        Engine.scene.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string name, tag;
    public int layer;
    public bool activeSelf = true;
    internal bool kept;
    internal Component[] components;
    public Transform transform = new();
    public GameObject gameObject => this;
    /// <summary>
    /// Engine.Send never checks activeSelf, so an inactive object still gets Update, whereas Unity
    /// stops it.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Inactive objects are included here, whereas Unity returns only active ones.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();
    public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeSelf && g.name == name);

    public GameObject(string name, params Component[] components)
    {
        this.name = name;
        this.components = components;
        foreach (var component in components) component.gameObject = this;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Object
{
    public Transform parent;
    public Vector3 localPosition;
    public Vector3 position { get => parent ? parent.position + localPosition : localPosition; set => localPosition = value; }
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;
    internal List<IEnumerator> routines = new();

    public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) routines.Add(routine); }

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Camera : Component
{
    public int pixelWidth = 1600;
    public Vector3 ScreenToWorldPoint(Vector3 p) => new(p.x / 100 - 8, p.y / 100 - 4.5f, p.z);
}

public class Collider2D : Component
{
    public Vector2 size;
    public bool isTrigger;

    internal float Distance2(Vector2 p, Vector2 grow = default) =>
        Gap(p.x - transform.position.x, size.x + grow.x) + Gap(p.y - transform.position.y, size.y + grow.y);

    static float Gap(float d, float width) => MathF.Pow(MathF.Max(MathF.Abs(d) - width / 2, 0), 2);

    internal bool Touches(Collider2D other) => other.gameObject != gameObject && Distance2(other.transform.position, other.size) == 0;
}

public static class Physics2D
{
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
        Engine.All<Collider2D>().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && c.Distance2(point) <= radius * radius);
}

// The host's side: the scene, and a frame of Unity's player loop.
public static class Engine
{
    public static List<GameObject> scene = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    internal static List<T> All<T>() => scene.SelectMany(g => g.components).OfType<T>().ToList();

    public static void Frame()
    {
        foreach (var script in All<MonoBehaviour>().Where(s => s.enabled && !s.started))
        {
            script.started = true;
            script.Send("Awake");
            script.Send("Start");
        }
        float dt = Time.deltaTime = 0.02f * Time.timeScale;
        if (dt > 0) { Send("FixedUpdate"); Step(dt); }
        Send("Update");
        foreach (var script in All<MonoBehaviour>())
            foreach (var routine in script.routines.Where(r => (((WaitForSeconds)r.Current).seconds -= dt) <= 0).ToList())
            {
                script.routines.Remove(routine);
                script.StartCoroutine(routine);
            }
        Input.jumpBefore = Input.jump;
    }

    static void Send(string message) => All<MonoBehaviour>().ForEach(s => { if (s.enabled) s.Send(message); });

    static void Step(float dt)
    {
        var colliders = All<Collider2D>();
        foreach (var body in All<Rigidbody2D>())
        {
            var box = body.GetComponent<Collider2D>();
            body.velocity.y -= 40 * dt;
            body.transform.position += new Vector3(body.velocity.x * dt, body.velocity.y * dt, 0);
            foreach (var c in colliders.Where(c => !c.isTrigger && body.velocity.y <= 0 && box.Touches(c)))
            {
                body.transform.localPosition.y = c.transform.position.y + (c.size.y + box.size.y) / 2;
                body.velocity.y = 0;
            }
        }
        var now = colliders.SelectMany(a => colliders.Where(b => (a.isTrigger || b.isTrigger) && a.Touches(b)), (a, b) => (a, b)).ToHashSet();
        foreach (var (a, b) in now)
            foreach (var script in a.gameObject.components.OfType<MonoBehaviour>())
                script.Send(touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
        touching = now;
    }
}
