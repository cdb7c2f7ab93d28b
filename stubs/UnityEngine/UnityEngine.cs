// A stand-in for the Unity engine, the host of the CarUnblock scripts: not Unity, and none of its code.
// It holds only the members that the scripts call, written from those calls, and Player, the little
// that the host's part (example/, tests/) needs to drive them. One scene, held in static state as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
    public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
}

public struct Color
{
    public float r, g, b, a;
    public static Color red => new Color { r = 1, a = 1 };
}

public class GameObject
{
    internal static readonly List<GameObject> scene = new List<GameObject>();
    internal readonly List<Component> components = new List<Component>();
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (activeSelf && component is MonoBehaviour script)
            script.Call("OnEnable");
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public bool CompareTag(string tag) => this.tag == tag;

    public void SetActive(bool value)
    {
        // Deactivating calls no OnDisable in this stub, unlike Unity, which calls it on each
        // enabled script.
        bool enabling = value && !activeSelf;
        activeSelf = value;
        if (enabling)
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.Call("OnEnable");
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public static implicit operator bool(Component component) => component != null;
}

public class Transform : Component
{
    public Vector3 position { get; set; }
    // Nothing is rotated here, so an object's right is the world's.
    public Vector3 right => Vector3.right;
}

public class MonoBehaviour : Component
{
    internal bool started;

    // Unity calls a script's Start, Update and OnEnable by name, private or not.
    internal void Call(string method) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Collider : Component { }

public class BoxCollider : Collider
{
    public Vector3 size;
}

public class MeshRenderer : Component
{
    public bool enabled = true;
}

public class Sprite { }

// An orthographic camera looking along +z; orthographicSize is half its height in world units.
public class Camera : Component
{
    public float orthographicSize;
    public int pixelWidth, pixelHeight;

    /// <summary>
    /// This stub takes the first camera of an active object, whatever its tag. Unity's Camera.main
    /// wants the MainCamera tag.
    /// </summary>
    public static Camera main =>
        GameObject.scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        Vector3 eye = gameObject.transform.position;
        float unitsPerPixel = 2 * orthographicSize / pixelHeight;
        return new Vector3(eye.x + (position.x - pixelWidth / 2f) * unitsPerPixel,
            eye.y + (position.y - pixelHeight / 2f) * unitsPerPixel, eye.z + position.z);
    }

    public Ray ScreenPointToRay(Vector3 position) =>
        new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    public static bool Raycast(Ray ray, float maxDistance) => Raycast(ray, out _, maxDistance);

    // The nearest box of an active object that the ray enters within maxDistance; boxes are axis-aligned,
    // centred on their object. A ray that starts inside a box does not hit it.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
    {
        hitInfo = new RaycastHit();
        float nearest = maxDistance;
        foreach (GameObject o in GameObject.scene)
        {
            BoxCollider box = o.GetComponent<BoxCollider>();
            if (!o.activeSelf || box == null)
                continue;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float start = Axis(ray.origin, i), step = Axis(ray.direction, i);
                float low = Axis(o.transform.position, i) - Axis(box.size, i) / 2, high = low + Axis(box.size, i);
                if (step == 0)
                {
                    if (start < low || start > high)
                        exit = float.NegativeInfinity;
                    continue;
                }
                float toLow = (low - start) / step, toHigh = (high - start) / step;
                enter = Math.Max(enter, Math.Min(toLow, toHigh));
                exit = Math.Min(exit, Math.Max(toLow, toHigh));
            }
            if (enter >= 0 && enter <= exit && enter <= nearest)
            {
                nearest = enter;
                hitInfo.collider = box;
            }
        }
        return hitInfo.collider != null;
    }

    static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
}

public static class Input
{
    internal static bool down, up;
    public static Vector3 mousePosition { get; internal set; }
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
}

public static class Mathf
{
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);

    // No renderer here: a ray is drawn nowhere.
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory here and are lost at exit, unlike Unity, which saves them between
    /// runs.
    /// </summary>
    static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
    public static void SetInt(string key, int value) => ints[key] = value;
    public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
}

public static class Application
{
    /// <summary>
    /// This stub only prints the address. Unity hands it to the system to open.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("open " + url);
}

// The host's part, not a Unity API: what the editor and the player loop do.
public static class Player
{
    public static IReadOnlyList<GameObject> Objects => GameObject.scene;

    public static void NewScene() => GameObject.scene.Clear();

    // One frame: the mouse and this frame's left button down and up, then Start once and Update
    // on each script of each active object.
    public static void Frame(Vector3 mouse, bool down, bool up)
    {
        Input.mousePosition = mouse;
        Input.down = down;
        Input.up = up;
        foreach (MonoBehaviour script in GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
        {
            if (!script.gameObject.activeSelf)
                continue;
            if (!script.started)
            {
                script.started = true;
                script.Call("Start");
            }
            script.Call("Update");
        }
        Input.down = Input.up = false;
    }
}
