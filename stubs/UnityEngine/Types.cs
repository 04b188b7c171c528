// A stand-in for the Unity engine: the value types, time, input, prefs, logging, and the parts that
// only hold what is set (art is blank placeholders; audio prints what it plays).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
        }

        public override string ToString()
        {
            return $"({x:F2}, {y:F2}, {z:F2})";
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp(t, 0f, 1f);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString()
        {
            return $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + random.Next(0, 1000001) / 1000000f * (max - min); }
        public static float RandomRange(float min, float max) { return Range(min, max); }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds, so every frame of Engine.Play lasts the same, unlike Unity, where
        /// it follows the real frame time.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        /// <summary>
        /// Always false: no mouse is read, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return false; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, held in memory and lost when the process ends, unlike Unity, which saves
        /// PlayerPrefs to disk; an unknown key gives 0.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Keeps the trigger that was set; the host ties an animation event (a method of this object
    /// called some seconds after a trigger) with AddEvent, as a clip's event would.
    /// </summary>
    public class Animator : Behaviour
    {
        public string trigger;
        readonly Dictionary<string, (float time, string method)> events = new Dictionary<string, (float, string)>();

        public void AddEvent(string trigger, float time, string method)
        {
            events[trigger] = (time, method);
        }

        public void SetTrigger(string name)
        {
            trigger = name;
            if (events.TryGetValue(name, out var e))
            {
                Engine.StartCoroutine(this, Fire(e.time, e.method));
            }
        }

        IEnumerator Fire(float time, string method)
        {
            yield return new WaitForSeconds(time);
            foreach (var c in gameObject.components.ToArray())
            {
                Engine.Call(c, method);
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("♪ " + gameObject.name + " plays " + clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Console.WriteLine("♪ " + gameObject.name + " plays " + oneShot?.name);
        }
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is ignored here, unlike Unity, which keeps it as the sprite's
            // pivot.
            Sprite sprite = new Sprite { texture = texture, rect = rect, name = texture.name };
            Engine.Sprites.Add(sprite);
            return sprite;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        Action listeners;

        public void AddListener(UnityAction call) { listeners += new Action(call); }
        public void RemoveAllListeners() { listeners = null; }
        public void Invoke() { listeners?.Invoke(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene(sceneBuildIndex);
        }
    }
}
