// Stand-in for the Unity engine (no Unity runs here): the player loop, the build settings and scene
// loading, time, application, resources and the log. Whoever runs the loop (the example, the tests)
// registers the scenes and calls Engine.Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build settings: each scene's name with the function that builds its objects.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static string pending;
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>Forgets every scene and object, and sets input and platform back, for a fresh start.</summary>
        public static void Reset()
        {
            scenes.Clear();
            objects.Clear();
            kept.Clear();
            loads.Clear();
            touching.Clear();
            pending = null;
            Application.loadedLevelName = null;
            Application.platform = RuntimePlatform.WindowsPlayer;
            Input.axes.Clear();
            Input.gyro = new Gyroscope();
        }

        /// <summary>One frame of step deltaTime: Start, Update, animators, triggers, coroutines, OnGUI, then a requested load.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            MonoBehaviour[] scripts = Live<MonoBehaviour>().Where(b => b.enabled).ToArray();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in scripts)
                if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (Animator a in Live<Animator>().Where(a => a.enabled)) a.time += deltaTime;

            Collider[] colliders = Live<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || System.Numerics.Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, "OnTriggerEnter", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) Send(m, "OnTriggerEnter", a);
                }
            touching = now;

            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                foreach (System.Collections.IEnumerator routine in b.routines.ToArray())
                    if (!(routine.Current is AsyncOperation op && !op.isDone) && !routine.MoveNext()) b.routines.Remove(routine);

            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled)) Send(b, "OnGUI");

            if (pending != null) Load();
        }

        /// <summary>Destroys what DontDestroyOnLoad did not keep, builds the scene, wakes it and finishes its loads.</summary>
        static void Load()
        {
            string name = pending;
            pending = null;
            foreach (GameObject o in objects.Where(o => !kept.Contains(o)).ToArray())
            {
                o.live = false;
                objects.Remove(o);
            }
            GUI.drawn.Clear();
            int from = objects.Count;
            Application.loadedLevelName = name;
            scenes[name]();
            Wake(objects.Skip(from).ToArray());
            foreach (AsyncOperation op in loads) op.isDone = true;
            loads.Clear();
        }

        /// <summary>Adds objects to the running scene: Awake and OnEnable for the enabled scripts of active ones.</summary>
        internal static void Wake(GameObject[] added)
        {
            foreach (GameObject o in added) o.live = true;
            foreach (GameObject o in added.Where(o => o.activeInHierarchy))
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
                {
                    Send(b, "Awake");
                    Send(b, "OnEnable");
                }
        }

        internal static T[] Live<T>() where T : Component
        {
            return objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        internal static MethodInfo Method(Component c, string name)
        {
            return c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        /// <summary>Calls the method of that name that the script declares, if any, as Unity's messages do.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            if (c.gameObject.live) Method(c, message)?.Invoke(c, args);
        }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string loadedLevelName;

        /// <summary>Loads the scene at the end of the frame; one not in the build settings logs an error and loads nothing.</summary>
        public static void LoadLevel(string name)
        {
            LoadLevelAsync(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (!Engine.scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            Engine.pending = name;
            AsyncOperation op = new AsyncOperation();
            Engine.loads.Add(op);
            return op;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Resources/&lt;path&gt;.txt beside the program as a TextAsset, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>Draws nothing: the line is the editor's.</summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }
}
