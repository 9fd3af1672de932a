// Stands in for the Unity engine: values, input, preferences, and the components that keep what was set on them.
namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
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

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion { }

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public struct Touch { }

public enum KeyCode { A, S }

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

// The host sets the touches, and the keys that are down for one frame.
public static class Input
{
    public static int touchCount;
    public static readonly HashSet<KeyCode> keysDown = new();

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, float> values = new();

    public static float GetFloat(string key, float defaultValue) => values.GetValueOrDefault(key, defaultValue);
    public static void SetFloat(string key, float value) => values[key] = value;
}

public class Rigidbody2D : Component
{
    /// <summary>
    /// Velocity is only stored: nothing moves it and there is no gravity, unlike Unity's physics.
    /// </summary>
    public Vector2 velocity;
}

public class AudioSource : Behaviour
{
    public bool isPlaying;

    /// <summary>
    /// isPlaying never turns false here; in Unity it does when the clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
}

public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Collider2D : Behaviour { }

public class BoxCollider2D : Collider2D { }

public class Collision2D
{
    public GameObject gameObject;
}

public class Animator : Behaviour
{
    public float speed = 1;
    readonly Dictionary<string, bool> parameters = new();

    /// <summary>
    /// A trigger stays set here; Unity resets it when a transition uses it.
    /// </summary>
    public void SetTrigger(string name) => parameters[name] = true;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
}
