// Stand-in for the Unity engine (not on these machines): the frame loop, time, input, screen,
// application and scenes. Engine is the host's side: it registers scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;

        /// <summary>
        /// The code that builds each scene, by scene name; the host fills it.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string activeScene = "", pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double time, fixedDue;
        static int frameCount;

        /// <summary>
        /// Runs frames for the given seconds of unscaled time, or until the game quits.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && !Application.hasQuit; i++) Frame();
        }

        /// <summary>
        /// One frame: Start, the fixed steps with physics, Update, coroutines, a scene load.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            time += frameTime * Time.timeScale;
            behaviours.RemoveAll(b => b.destroyed);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            for (fixedDue += frameTime * Time.timeScale; fixedDue > frameTime / 2; fixedDue -= frameTime)
            {
                Time.deltaTime = frameTime;
                Each("FixedUpdate");
                Physics2D.Step(frameTime);
            }
            Time.deltaTime = frameTime * Time.timeScale;
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!Live(c.owner)) c.done = true;
                else if (!c.done && c.frame < frameCount && time >= c.resumeAt - 1e-6) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
            if (pendingScene != null) LoadNow();
        }

        /// <summary>
        /// Clears every object, scene, input and setting, as a fresh start.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            scenes.Clear();
            Physics2D.contacts.Clear();
            Physics2D.gravity = new Vector2(0, -9.81f);
            Input.Clear();
            activeScene = "";
            pendingScene = null;
            time = fixedDue = frameCount = 0;
            Time.timeScale = 1f;
            Screen.fullScreen = true;
            Application.hasQuit = false;
        }

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Each(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Live(b)) Call(b, method);
        }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject o in objects.ToArray())
                if (o.transform.parent == null && !o.kept) Object.Destroy(o);
            activeScene = name;
            scenes[name]();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>
        /// Calls a script's method by name, if it has one; an exception is printed, as Unity's
        /// console would, and the game goes on.
        /// </summary>
        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null || !b) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) c.done = true;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                c.done = true;
            }
            c.resumeAt = time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            c.frame = frameCount;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { E, Q, Space, Escape, LeftArrow, RightArrow, A, D, Mouse0 }

    /// <summary>
    /// The host presses (one frame), holds and releases keys and the mouse button (Mouse0), and
    /// moves the mouse by setting mousePosition.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0);

        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0);

        public static float GetAxis(string axisName) =>
            (held.Contains(KeyCode.RightArrow) || held.Contains(KeyCode.D) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) || held.Contains(KeyCode.A) ? 1 : 0);

        public static void Press(KeyCode key) => down.Add(key);

        public static void Hold(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            if (!pressed) held.Remove(key);
        }

        internal static void EndFrame() => down.Clear();

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
        public static bool fullScreen = true;
    }

    public static class Application
    {
        /// <summary>
        /// There is no player to close: Quit records it, and the host's loop stops on it.
        /// </summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            hasQuit = true;
            Console.WriteLine("Application.Quit: the game quit");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame; a name the host did not register is refused, as Unity
        /// refuses a scene that is not in the build settings.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName != null && Engine.scenes.ContainsKey(sceneName)) Engine.pendingScene = sceneName;
            else Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
