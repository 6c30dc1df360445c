// A plain stand-in for the Unity engine: only the members that src/ and example/ call. Engine, not
// Unity's, holds the scene's objects and plays the player loop's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 down => new Vector3(0, -1, 0);
    public Vector3 normalized { get { float m = (float)Math.Sqrt(x * x + y * y + z * z); return m > 0 ? this * (1 / m) : this; } }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => Scale(a, new Vector3(d, d, d));
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value)); }
public static class Time { public static float deltaTime; }
/// <summary>
/// Fixed at 1080 by 1920, unlike Unity, where Screen gives the real window size.
/// </summary>
public static class Screen { public const int width = 1080, height = 1920; }
public enum RigidbodyConstraints { None }

public static class Input {
    public static Vector3 mousePosition;
    public static bool held, heldBefore;
    /// <summary>
    /// Ignores the button argument, unlike Unity, which reports only the button asked for.
    /// </summary>
    public static bool GetMouseButton(int button) => held;
    public static bool GetMouseButtonDown(int button) => held && !heldBefore;
}

public class GameObject {
    public string name;
    public int layer;
    public Transform transform { get; }
    internal List<Component> components = new List<Component>();

    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        component.call("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Reaches every component and skips missing methods silently, unlike Unity, which reaches only
    /// MonoBehaviours and by default logs an error when none receives the message.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => c.call(methodName, value));
}

public class Component {
    /// <summary>
    /// Removes at once, unlike Unity's Destroy, which waits until after the frame's updates.
    /// </summary>
    public static void Destroy(Component component) => component?.gameObject.components.Remove(component);
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal void call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class MonoBehaviour : Component { internal bool started; }
public class Collider : Component { }

public class Transform : Component {
    public Transform parent;
    public Vector3 localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);
    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;

    public Vector3 position
    {
        // Ignores rotation, unlike Unity, whose world position also applies the parents' rotation.
        get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
        set { Vector3 d = value - position, s = parent?.lossyScale ?? new Vector3(1, 1, 1); localPosition += new Vector3(d.x / s.x, d.y / s.y, d.z / s.z); }
    }
}

public class Rigidbody : Component {
    public bool isKinematic;
    public RigidbodyConstraints constraints;
    public Vector3 velocity;
    public Vector3 position => transform.position;
    public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
}

public class Camera : Component {
    public static Camera main => Engine.objects.SelectMany(o => o.components).OfType<Camera>().First();

    // 60 degrees of view, straight down.
    public Vector3 ViewportToWorldPoint(Vector3 p) =>
        transform.position + new Vector3((p.x * 2 - 1) * p.z * .57735f * Screen.width / Screen.height, -p.z, (p.y * 2 - 1) * p.z * .57735f);
}

public static class Engine {
    internal static List<GameObject> objects = new List<GameObject>();

    public static void LoadEmptyScene() { objects.Clear(); Input.mousePosition = new Vector3(); Input.held = Input.heldBefore = false; }

    public static void PlayFrame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
        {
            if (!behaviour.started) behaviour.call("Start");
            behaviour.started = true;
            behaviour.call("Update");
        }
        Input.heldBefore = Input.held;
    }
}
