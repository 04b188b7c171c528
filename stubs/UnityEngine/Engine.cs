// A stand-in for the Unity engine: objects, behaviours, coroutines, scene loads and the frame loop.
// Nothing is drawn; the host steps the frames with Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        /// <summary>
        /// Frees a native object; the sprites of Sprite.Create are the only ones kept here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Nothing but a Sprite is affected: destroying a GameObject or component leaves it in
            // place here, unlike Unity, which removes it at the end of the frame.
            Engine.Sprites.Remove(obj as Sprite);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; no OnEnable or OnDisable is called, unlike Unity.
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is never called here, unlike Unity, which calls it as a component is added to
            // an active object.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Parent rotation and scale are ignored: a world position is the parent's plus the
            // local offset, unlike Unity's full transform.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent = newParent;
            position = world;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Coroutine
    {
        internal Component owner;
        internal IEnumerator routine;
        internal int frame;
        internal float resumeAt;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the live objects, the scene builders by build index and the
    /// frame loop (Start, Update, coroutines, then a scene load asked for during the frame).
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<Sprite> Sprites = new List<Sprite>();
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static int frame;
        static int? sceneToLoad;
        internal static float time;

        public static void LoadScene(int index)
        {
            sceneToLoad = index;
        }

        /// <summary>
        /// Empties the world and PlayerPrefs, then builds the scene of that index.
        /// </summary>
        public static void Begin(int index)
        {
            Objects.Clear();
            coroutines.Clear();
            sceneToLoad = null;
            PlayerPrefs.DeleteAll();
            Scenes[index]();
            StartPending();
        }

        public static void Play(float seconds)
        {
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                Step();
            }
        }

        public static void Step()
        {
            frame++;
            time += Time.deltaTime;
            foreach (var b in StartPending())
            {
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Call(b, "Update");
                }
            }
            foreach (var c in coroutines.ToList())
            {
                if (!c.owner.gameObject.activeInHierarchy || !Objects.Contains(c.owner.gameObject))
                {
                    coroutines.Remove(c);
                }
                else if (c.frame < frame && time >= c.resumeAt && !(c.routine.Current is WaitUntil w && !w.predicate()))
                {
                    Advance(c);
                }
            }
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                // Removed objects get no OnDestroy call, unlike Unity.
                Objects.RemoveAll(g => !Root(g).kept);
                Scenes[index]();
                StartPending();
            }
        }

        /// <summary>
        /// Calls Start on each behaviour about to get its first Update, as a loaded scene gets before
        /// its first frame is shown; returns the behaviours that Update now.
        /// </summary>
        static List<MonoBehaviour> StartPending()
        {
            var live = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            return live;
        }

        internal static Coroutine StartCoroutine(Component owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
            }
            else if (c.routine.Current is WaitForSeconds wait)
            {
                c.resumeAt = time + wait.seconds - 0.0001f;
            }
        }

        static GameObject Root(GameObject g)
        {
            return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
        }

        internal static void Call(Component target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(target, null);
        }
    }
}
