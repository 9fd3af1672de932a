// Stands in for the Unity engine: objects, components and the player loop that the host steps a frame at a time.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(GameObject target, float due)> destroys = new();

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = Copy(original);
        copy.transform.parent = parent;
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = Copy(original);
        copy.transform.localPosition = position;
        copy.transform.localRotation = rotation;
        return copy;
    }

    public static void Destroy(Object obj, float t = 0)
    {
        // Only a GameObject is scheduled here, and its removal waits for a Frame. A component
        // passed in is ignored, whereas Unity removes that component.
        if (obj is GameObject target) destroys.Add((target, Engine.time + t));
    }

    /// <summary>
    /// A GameObject passed here throws an invalid cast, while Unity accepts one.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((Component)target).gameObject.keep = true;

    // Copies the tree with its components; a reference into the tree points at the copy's own object,
    // but one to the original itself stays, as a prefab's reference to its own asset does.
    static GameObject Copy(GameObject original)
    {
        var map = new Dictionary<Object, Object>();
        GameObject root = null;
        foreach (var g in original.Tree().ToList())
        {
            var copy = new GameObject(g.name) { tag = g.tag };
            copy.SetActive(g.activeSelf);
            if (g == original) root = copy;
            else map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components.Skip(1))
                copy.components.Add((Component)(map[c] = (Object)Activator.CreateInstance(c.GetType())));
            foreach (var c in copy.components) c.gameObject = copy;
        }
        object Map(object value) => value is Object o && map.TryGetValue(o, out var m) ? m : value;
        foreach (var (from, to) in map.Where(pair => pair.Key is Component))
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(from);
                    if (value is Array array)
                    {
                        value = array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++) array.SetValue(Map(array.GetValue(i)), i);
                    }
                    else if (value is ICollection) continue;
                    field.SetValue(to, Map(value));
                }
        foreach (var c in map.Values.OfType<Component>()) c.Send("Awake");
        return root;
    }
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform;
    internal bool prefab, keep;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        objects.Add(this);
        transform = AddComponent<Transform>();
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        // Awake is sent even when the object is inactive; Unity waits until the object becomes
        // active.
        component.Send("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

    public void SendMessage(string methodName, object value)
    {
        foreach (var c in components.ToList()) c.Send(methodName, value);
    }

    public static GameObject Find(string name) => Active(g => g.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => Active(g => g.tag == tag);

    // The newest active object of the scene that matches.
    static GameObject Active(Func<GameObject, bool> match) => objects.LastOrDefault(g => !g.prefab && g.activeInHierarchy && match(g));

    internal IEnumerable<GameObject> Tree() => objects.Where(g => g.transform.IsChildOf(transform));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    // Unity calls the scripts' message methods by name, private ones too.
    internal void Send(string message, object value = null)
    {
        var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    /// <summary>
    /// This is a plain field, so setting it keeps localPosition and the world position shifts with
    /// the new parent. Unity's parent setter keeps the world position instead.
    /// </summary>
    public Transform parent;

    /// <summary>
    /// Sums local positions only and ignores parent rotation and scale, which Unity applies.
    /// </summary>
    public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
    public Transform root => parent == null ? this : parent.root;

    public bool IsChildOf(Transform other) => this == other || parent != null && parent.IsChildOf(other);
}

// The host's side of the engine: it steps the player loop and keeps prefabs out of the scene.
public static class Engine
{
    public static float time;

    public static void Frame()
    {
        var behaviours = Object.objects.Where(g => !g.prefab && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Send("Start");
        }
        foreach (var b in behaviours.Where(b => b.enabled)) b.Send("Update");
        time += 0.02f;
        foreach (var d in Object.destroys.Where(d => d.due <= time).ToList())
        {
            Object.destroys.Remove(d);
            Object.objects.RemoveAll(g => g.transform.IsChildOf(d.target.transform));
        }
        Input.keysDown.Clear();
    }

    public static GameObject Prefab(GameObject root)
    {
        foreach (var g in root.Tree()) g.prefab = true;
        return root;
    }
}
