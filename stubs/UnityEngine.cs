// Stand-in for the Unity engine (namespace UnityEngine); Unity itself is not here. It holds the
// objects, components and transform hierarchy, the frame loop with Awake, Start, Update, Invoke and
// coroutines, PlayerPrefs, Resources and the small helpers that the scripts call. Engine is the
// stand-in's own entry: Engine.Run runs frames for a span of game time at a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();

        Vector3 angles;

        public Vector3 position;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        /// <summary>
        /// Kept between 0 and 360 on each axis, as Unity reads it back.
        /// </summary>
        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// Follows a '/'-separated path of child names, inactive children included; null when a name is missing.
        /// </summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }
    }

    public class Coroutine
    {
    }

    public class MonoBehaviour : Component
    {
        class Call
        {
            public string method;
            public double at;
            public float rate;
        }

        readonly List<Call> calls = new List<Call>();

        readonly List<(IEnumerator routine, double since)> routines = new List<(IEnumerator, double)>();

        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            calls.Add(new Call { method = methodName, at = Engine.now + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            calls.RemoveAll(c => c.method == methodName);
        }

        /// <summary>
        /// Runs the routine to its first yield now and resumes it once a frame, from the next one,
        /// until it ends.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (Engine.Catch(routine.MoveNext))
                routines.Add((routine, Engine.now));
            return new Coroutine();
        }

        /// <summary>
        /// Calls a method of the script by name, private ones included, as Unity sends its messages.
        /// </summary>
        internal void Send(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                Engine.Catch(() => method.Invoke(this, null));
        }

        internal void Tick()
        {
            foreach (Call call in calls.ToArray())
            {
                if (!calls.Contains(call) || call.at > Engine.now + 1e-6)
                    continue;
                if (call.rate > 0)
                    call.at += call.rate;
                else
                    calls.Remove(call);
                Send(call.method);
            }
            foreach ((IEnumerator routine, double since) running in routines.ToArray())
            {
                if (running.since < Engine.now && !Engine.Catch(running.routine.MoveNext))
                    routines.Remove(running);
            }
        }
    }

    /// <summary>
    /// The stand-in's frame loop. Each frame wakes the scripts whose objects are active in the
    /// hierarchy, starts those not yet started, updates them, then runs due Invokes and coroutines.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();

        internal static double now;

        public static float step = 0.02f;

        /// <summary>
        /// Drops every object and sets game time back to 0, as loading a new scene.
        /// </summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            now = 0;
        }

        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / step)); i > 0; i--)
                Frame();
        }

        static List<MonoBehaviour> Scripts(bool activeOnly) =>
            objects.Where(o => !activeOnly || o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Frame()
        {
            now += step;
            Time.deltaTime = step;
            foreach (MonoBehaviour script in Scripts(true))
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    script.Send("Awake");
                }
            }
            foreach (MonoBehaviour script in Scripts(true))
            {
                if (script.awoken && !script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    script.Send("Start");
                }
            }
            foreach (MonoBehaviour script in Scripts(true))
            {
                if (script.started && script.gameObject.activeInHierarchy)
                    script.Send("Update");
            }
            foreach (MonoBehaviour script in Scripts(false))
                script.Tick();
        }

        /// <summary>
        /// An exception from a script is logged and the frame goes on, as in Unity.
        /// </summary>
        internal static bool Catch(Func<bool> work)
        {
            try
            {
                return work();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
                return false;
            }
        }

        internal static void Catch(Action work)
        {
            Catch(() => { work(); return true; });
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)Math.Ceiling(f);

        public static float Round(float f) => (float)Math.Round(f);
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

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The program's own folder, which holds the Resources/ folder copied from src/.
        /// </summary>
        public static string dataPath => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The text of Resources/&lt;path&gt;.txt under Application.dataPath, or null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    /// <summary>
    /// Whole numbers kept by key; Save writes them to the file that path names: the PLAYERPREFS
    /// setting, else PlayerPrefs.txt beside the program.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Application.dataPath, "PlayerPrefs.txt");

        static string loaded;

        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (loaded != path)
                {
                    loaded = path;
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
