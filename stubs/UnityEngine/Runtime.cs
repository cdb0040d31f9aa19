// Stand-in for the Unity engine (UnityEngine): the loaded scene, the frame loop, coroutines, time,
// screen, touch input, saved settings and quitting. Engine is the stand-in's own part that the host drives.
// Not Unity itself: a plain replacement with only the members that the game's scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Scene
    {
        public static Scene loaded;
        public readonly string name;
        internal readonly List<GameObject> roots = new List<GameObject>();
        readonly List<Coroutine> routines = new List<Coroutine>();
        HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public Scene(string name)
        {
            this.name = name;
        }

        // Every object of the scene, active or not, parents before their children.
        public IEnumerable<GameObject> Objects() => roots.ToList().SelectMany(Tree);

        static IEnumerable<GameObject> Tree(GameObject o) =>
            new[] { o }.Concat(o.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        public IEnumerable<T> Active<T>() where T : class =>
            Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>());

        internal Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Coroutine routine = new Coroutine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
            return routine;
        }

        internal void StopCoroutine(Coroutine routine) => routines.Remove(routine);

        internal void StopCoroutines(GameObject root) =>
            routines.RemoveAll(r => r.owner.transform == root.transform || IsUnder(r.owner.transform, root.transform));

        static bool IsUnder(Transform t, Transform root) => t.parent != null && (t.parent == root || IsUnder(t.parent, root));

        void Advance(Coroutine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            object wait = routine.body.Current;
            routine.resumeAt = wait is WaitForSeconds seconds ? Time.now + seconds.seconds - 1e-6 : double.MinValue;
            routine.frame = Engine.frameCount;
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.frame < Engine.frameCount && Time.now >= routine.resumeAt)
                {
                    Advance(routine);
                }
            }
        }

        // Sends OnTriggerEnter2D to both objects when two active colliders begin to overlap.
        internal void RunTriggers()
        {
            List<Collider2D> colliders = Active<Collider2D>().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // No Rigidbody2D is needed here, unlike Unity, which sends trigger messages
                    // only when one of the pair has one.
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !touching.Contains(pair)))
            {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
            }
            touching = now;
        }
    }

    // A running coroutine, as StartCoroutine hands it back for StopCoroutine.
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal double resumeAt;
        internal int frame;
    }

    // The stand-in's player loop, driven by the host one frame at a time.
    public static class Engine
    {
        public const float frameLength = 1f / 60;
        public static int frameCount;
        internal static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // One frame: Start on behaviours not yet started, the player's input (a click), Update, due coroutines,
        // triggers, then a scene load if one was asked.
        public static void Step(Action input = null)
        {
            Scene scene = Scene.loaded;
            inFrame = true;
            frameCount++;
            // Every frame advances game time by exactly 1/60 s times timeScale, unlike Unity,
            // where deltaTime follows the real frame time.
            Time.deltaTime = frameLength * Time.timeScale;
            Time.now += Time.deltaTime;
            // The newest first, as Unity's player tends to: enemies see their side's death before the game hides them.
            List<MonoBehaviour> behaviours = scene.Active<MonoBehaviour>().Reverse().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            input?.Invoke();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            scene.RunCoroutines();
            scene.RunTriggers();
            Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended)
                .Select(t => { t.phase = TouchPhase.Stationary; return t; }).ToArray();
            inFrame = false;
            if (UnityEngine.SceneManagement.SceneManager.pending != null)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.pending);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameLength); i > 0 && !Application.quitRequested; i--)
            {
                Step();
            }
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>().ToList())
            {
                Call(behaviour, message, argument);
            }
        }

        static void Call(MonoBehaviour behaviour, string name, params object[] arguments)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = methods[(type, name)] = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                // An exception stops the rest of the frame here; Unity logs it and goes on with
                // the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
        public TouchPhase phase;
    }

    // The host sets the touches; a touch that ended is gone after its frame.
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    // Settings kept as key=value lines in a file, so that they last to the next start.
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, int> values;

        // Setting the file reads the settings from it again.
        public static string path
        {
            get => file;
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// Only sets the flag that Engine.Run checks, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Any active camera counts, unlike Unity, which takes the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => Scene.loaded.Active<Camera>().FirstOrDefault();

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        // Screen pixels, from the bottom left, to world units, for an orthographic camera.
        public Vector3 ScreenToWorldPoint(Vector3 point) => new Vector3(
            transform.position.x + (point.x / Screen.width * 2 - 1) * HalfWidth,
            transform.position.y + (point.y / Screen.height * 2 - 1) * orthographicSize, point.z);

        public Vector3 WorldToScreenPoint(Vector3 point) => new Vector3(
            ((point.x - transform.position.x) / HalfWidth + 1) * Screen.width / 2,
            ((point.y - transform.position.y) / orthographicSize + 1) * Screen.height / 2, point.z);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers a builder for each scene name.
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;

        // Within a frame the scene is replaced at the frame's end; outside one, at once.
        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame)
            {
                pending = sceneName;
                return;
            }
            // Outside a frame the new scene exists when this returns; Unity finishes a load only
            // in the next frame.
            pending = null;
            Scene.loaded = new Scene(sceneName);
            builders[sceneName]();
        }
    }
}
