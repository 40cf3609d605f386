// Stand-in for the Unity engine: what the scripts and the player use. No renderer: the screen is printed as text.
using System.Collections;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;
    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// Destroy takes effect at once in this stub, while Unity destroys the object at the end of the
    /// current frame.
    /// </summary>
    public static void Destroy(Object o) {
        o.destroyed = true;
        if (o is GameObject g) {
            GameObject.all.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
        }
    }

    public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
}

public class GameObject : Object {
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    internal bool active = true, keep;
    public Transform transform;

    public GameObject(string name) {
        this.name = name;
        transform = new Transform { gameObject = this };
        all.Add(this);
    }

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new() {
        var c = new T();
        c.gameObject = this;
        components.Add(c);
        Engine.Send(c as MonoBehaviour, "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.active && g.name == name);
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component { public Vector3 position; }
public class Behaviour : Component { public bool enabled = true; }
public class Canvas : Behaviour { }

public class MonoBehaviour : Behaviour {
    internal bool started;
    IEnumerator coroutine;
    double wake, nextInvoke;
    int wakeFrame;
    string invoked;
    float invokeRate;

    public void InvokeRepeating(string methodName, float time, float repeatRate) {
        // A later call replaces the earlier one in this stub, so a behaviour repeats only one
        // method, while Unity keeps every InvokeRepeating running.
        invoked = methodName;
        nextInvoke = Time.now + time;
        invokeRate = repeatRate;
    }

    // null or a WWW resumes the next frame, WaitForSeconds after that much scaled time.
    internal void Resume(IEnumerator routine) {
        coroutine = routine != null && routine.MoveNext() ? routine : null;
        wake = Time.now + (coroutine?.Current is WaitForSeconds w ? w.seconds : 0);
        wakeFrame = Engine.frame;
    }

    internal void Tick() {
        for (; invoked != null && Time.now >= nextInvoke; nextInvoke += invokeRate) Engine.Send(this, invoked);
        if (coroutine != null && Engine.frame > wakeFrame && Time.now >= wake) Resume(coroutine);
    }
}

// The player loop, driven by the player.
public static class Engine {
    public static Action<int> buildScene;
    internal static int frame;
    internal static List<string> labels = new();

    internal static object Send(MonoBehaviour b, string message) =>
        b ? b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null) : null;

    static List<MonoBehaviour> Live() =>
        GameObject.all.Where(g => g.active).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

    public static void Frame() {
        frame++;
        // Time moves by a fixed step of timeScale over the target frame rate in this stub, not by
        // real elapsed time as in Unity.
        Time.deltaTime = Time.timeScale / Application.targetFrameRate;
        Time.now += Time.deltaTime;
        labels.Clear();
        foreach (var b in Live().Where(b => !b.started)) {
            b.started = true;
            b.Resume(Send(b, "Start") as IEnumerator);
        }
        Live().ForEach(b => Send(b, "Update"));
        Live().ForEach(b => { if (b) b.Tick(); });
        // OnGUI runs once a frame in this stub, whereas Unity may call it several times a frame,
        // once per GUI event.
        Live().ForEach(b => Send(b, "OnGUI"));
    }

    public static void PrintScreen() {
        foreach (var g in GameObject.all.Where(g => g.active)) {
            var shown = g.components.Select(c => c switch {
                Text t => t.text,
                Canvas v when v.enabled => "shown",
                RawImage r when r.enabled => "image " + (r.texture ? r.texture.name : "blank"),
                Button => "button",
                _ => null,
            }).Where(s => s != null).ToList();
            if (shown.Count > 0) Console.WriteLine(g.name + ": " + string.Join(", ", shown));
        }
        labels.ForEach(l => Console.WriteLine("gui: " + l));
        Console.WriteLine();
    }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
}

public struct RaycastHit { public float distance; }

public static class Physics {
    // The ground is y = 0; rays are cast straight down.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) {
        hit = new RaycastHit { distance = origin.y };
        return origin.y >= 0;
    }
}

public static class Mathf {
    public static int RoundToInt(float f) => (int)Math.Round(f);
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Random {
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time {
    internal static double now;
    public static float timeScale = 1, deltaTime;
    public static float time => (float)now;
}

public static class Application {
    public static int targetFrameRate = 60;

    public static void LoadLevel(int index) {
        GameObject.all.Where(g => !g.keep).ToList().ForEach(Object.Destroy);
        Engine.buildScene(index);
    }

    /// <summary>
    /// The level is loaded completely before the operation is returned in this stub, while Unity
    /// loads it in the background.
    /// </summary>
    public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return new AsyncOperation(); }

    public static void Quit() { Console.WriteLine("quit"); Environment.Exit(0); }

    public static void OpenURL(string url) => Console.WriteLine("open: " + url);
}

public class AsyncOperation { }

public class WaitForSeconds(float seconds) { internal float seconds = seconds; }

// Kept in a file in the working directory.
public static class PlayerPrefs {
    const string file = "playerprefs.txt";
    static Dictionary<string, string> values = File.Exists(file)
        ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
        : new();

    public static string GetString(string key) => values.GetValueOrDefault(key, "");
    public static int GetInt(string key) => int.TryParse(GetString(key), out var i) ? i : 0;
    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    public static void SetString(string key, string value) {
        values[key] = value;
        File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
    }
}

public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }
public static class Screen { public static int width = 800, height = 480; }

public static class GUI {
    public static GUISkin skin = new();
    public static Color color = Color.white;

    /// <summary>
    /// This stub records the label and never reports a click, while Unity returns true on the frame
    /// the button is clicked.
    /// </summary>
    public static bool Button(Rect position, string text, GUIStyle style) { Engine.labels.Add(text); return false; }
}

public class GUISkin { public GUIStyle label = new(); }
public class GUIStyle { public int fontSize; public TextAnchor alignment; public GUIStyleState normal = new(); }
public class GUIStyleState { public Color textColor; }
public enum TextAnchor { UpperCenter }
public struct Rect { public Rect(float x, float y, float width, float height) { } }
public class Texture : Object { }

public struct Color {
    public float r, g, b, a;
    public static Color red => new Color { r = 1, a = 1 };
    public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
}

// A real HTTP GET, done at once; the texture is named by its URL, not decoded.
public class WWW {
    static HttpClient client = new();
    public string error, text;
    public Texture texture;

    public WWW(string url) {
        try {
            var response = client.GetAsync(url).Result;
            text = response.Content.ReadAsStringAsync().Result;
            error = response.IsSuccessStatusCode ? null : ((int)response.StatusCode).ToString();
            texture = new Texture { name = url };
        } catch (Exception e) {
            error = e.Message;
        }
    }
}
