// Stands in for the Unity engine (UnityEngine), which can't be had here: the frame, scenes, time, input
// and log. A host (example/) does the rest of Unity's part: it gives the build list and steps the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroying = new List<GameObject>();
        internal static double now;
        internal static string loading;
        static List<Invocation> invokes = new List<Invocation>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static (string name, Action build)[] buildList;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float rate;
        }

        // Starts the game afresh in the named scene of the build list (index, name, the code that makes its objects).
        public static void Open((string name, Action build)[] scenes, string scene)
        {
            buildList = scenes;
            foreach (GameObject gameObject in objects.ToList())
            {
                Remove(gameObject);
            }
            destroying.Clear();
            loading = null;
            Input.mouseHeld = Input.wasHeld = false;
            Build(scene);
        }

        // An object only meant to be copied: not in the scene.
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            // Only Start, Update, OnTriggerEnter2D and OnLevelWasLoaded are ever sent in this
            // stub; Unity also sends Awake, OnEnable, FixedUpdate, LateUpdate and more.
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (!behaviour.started && Running(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (Rigidbody2D body in Active<Rigidbody2D>())
            {
                body.transform.position += (Vector3)body.velocity * deltaTime;
            }
            List<Collider2D> colliders = Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two enabled overlapping boxes get OnTriggerEnter2D here, with no
                    // Rigidbody2D or trigger flag needed, unlike Unity, which needs a Rigidbody2D
                    // on one of them and a trigger collider.
                    if (Overlap(colliders[i], colliders[j]) && touching.Add((colliders[i], colliders[j])) && !contacts.Contains((colliders[i], colliders[j])))
                    {
                        SendAll(colliders[i].gameObject, "OnTriggerEnter2D", colliders[j]);
                        SendAll(colliders[j].gameObject, "OnTriggerEnter2D", colliders[i]);
                    }
                }
            }
            contacts = touching;
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.started && Running(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            Invocation next; // OrderBy is stable: invokes due at the same time run in the order they were made.
            while ((next = invokes.Where(invoke => invoke.time <= now).OrderBy(invoke => invoke.time).FirstOrDefault()) != null)
            {
                invokes.Remove(next);
                if (next.rate > 0)
                {
                    Schedule(next.target, next.method, next.time + next.rate, next.rate);
                }
                Send(next.target, next.method);
            }
            foreach (GameObject gameObject in destroying)
            {
                Remove(gameObject);
            }
            destroying.Clear();
            Input.wasHeld = Input.mouseHeld;
            if (loading != null)
            {
                string scene = loading;
                loading = null;
                foreach (GameObject gameObject in objects.Where(gameObject => !gameObject.kept).ToList())
                {
                    Remove(gameObject);
                }
                int index = Build(scene);
                foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
                {
                    Send(behaviour, "OnLevelWasLoaded", index);
                }
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, double time, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, time = time, rate = rate });
        }

        internal static List<T> Active<T>()
        {
            return objects.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.GetComponents<T>()).ToList();
        }

        static bool Running(Behaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeSelf;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 distance = a.transform.position - b.transform.position;
            return a.enabled && b.enabled && Math.Abs(distance.x) * 2 < a.size.x + b.size.x && Math.Abs(distance.y) * 2 < a.size.y + b.size.y;
        }

        static int Build(string scene)
        {
            int index = Array.FindIndex(buildList, entry => entry.name == scene);
            SceneManager.active = new Scene { name = scene };
            buildList[index].build();
            return index;
        }

        static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            objects.Remove(gameObject);
            invokes.RemoveAll(invoke => invoke.target.destroyed);
        }

        static void SendAll(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, message, argument);
            }
        }

        // Messages are found by name, private or public; what a message throws goes to the log.
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            (Type, string) key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = messages[key] = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Debug.Log(exception.InnerException.GetType().Name + ": " + exception.InnerException.Message + " (" + key.Item1.Name + "." + message + ")");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Mouse0
    }

    // The host sets the mouse; only its left button is known.
    public static class Input
    {
        internal static bool wasHeld;

        public static Vector3 mousePosition;
        public static bool mouseHeld;

        public static bool GetKey(KeyCode key)
        {
            return mouseHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return mouseHeld && !wasHeld;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // This stub only raises quitting; in a built Unity player Quit also ends the
            // application.
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so max is reached here only through float rounding, while
            // Unity's float Range includes max.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            // Every object in the engine comes back, kept ones included, unlike Unity, which moves
            // objects kept by DontDestroyOnLoad to a scene of their own.
            return Engine.objects.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // Loads at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.loading = sceneName;
        }
    }
}
