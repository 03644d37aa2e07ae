// A stand-in for the Unity engine: the frame loop that a host drives, levels, prefabs, and the
// engine's static services (time, input, screen, saved preferences, logging).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>What the engine's player does: the host registers levels and prefabs and runs frames.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> waking = new List<Component>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingLevel;
        internal static double time;
        static long frame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quit;
        /// <summary>What GUI.Label and Graphics.DrawTexture were asked to draw this frame.</summary>
        public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();

        public static void Level(string name, Action build) => levels[name] = build;

        /// <summary>An object outside the scene: no messages, finds or physics reach it; its Instantiate copies join the scene.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { isPrefab = true };

        /// <summary>Clears the scene, the ignored layer pairs, the saved preferences, the input and the clock.</summary>
        public static void Reset()
        {
            ClearScene();
            Physics.ClearIgnored();
            drawn.Clear();
            PlayerPrefs.DeleteAll();
            Input.Clear();
            Application.loadedLevelName = null;
            quit = false;
            time = 0;
        }

        static void ClearScene()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear(); waking.Clear(); destroying.Clear(); coroutines.Clear();
            Physics.Clear();
            pendingLevel = null;
        }

        internal static IEnumerable<GameObject> Scene() => objects.Where(o => o.inScene && o.activeInHierarchy).ToList();

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            time += seconds;
            frame++;
            foreach (var c in waking.ToList()) Wake(c);
            foreach (var b in Behaviours().Where(b => b.awake && !b.started))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            // FixedUpdate runs once per frame with the frame's own length, unlike Unity, which
            // runs it on a fixed timestep zero or more times per frame.
            Send("FixedUpdate");
            Physics.Step(seconds);
            Send("Update");
            foreach (var c in coroutines.ToList())
                if (c.frame < frame && time + 1e-6 >= c.resumeAt && coroutines.Contains(c)) Step(c);
            Send("LateUpdate");
            drawn.Clear();
            // OnGUI is called once per frame here, unlike Unity, which calls it once for each GUI
            // event and so often several times a frame.
            Send("OnGUI");
            foreach (var o in destroying.ToList()) Remove(o);
            destroying.Clear();
            if (pendingLevel != null) Load();
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Scene().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void Send(GameObject o, string message, object argument)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (b.awake && !b.destroyed) Call(b, message, argument);
        }

        static object Call(MonoBehaviour b, string message, params object[] arguments)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                methods[key] = method;
            }
            try
            {
                return method?.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b && b.gameObject.inScene && b.gameObject.activeInHierarchy && !b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            if (!(c is MonoBehaviour mb) || mb.awake || c.destroyed) waking.Remove(c);
        }

        internal static void Wake(GameObject copy)
        {
            foreach (var t in Tree(copy.transform))
                foreach (var c in t.gameObject.components.ToList()) Wake(c);
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        /// <summary>Runs the coroutine on to its next yield and notes when it goes on.</summary>
        internal static void Step(Coroutine c)
        {
            // A coroutine ends here only when its owner is destroyed or the routine runs out, and
            // the loop in Frame resumes it whether or not its object is active; Unity also stops
            // coroutines when the object is deactivated.
            if (c.owner.destroyed || !c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            if (!coroutines.Contains(c)) coroutines.Add(c);
            c.frame = frame;
            // Only WaitForSeconds adds a delay. Any other yielded value, a yielded Coroutine
            // included, resumes on the next frame, unlike Unity, which waits for a yielded
            // Coroutine to finish.
            c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>Copies a whole object with its children and components, pointing the copies' references at each other.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copies = new List<Component>();
            GameObject root = CopyTree(original, null, map, copies);
            root.name = original.name + "(Clone)";
            foreach (var c in copies) Remap(c, map);
            waking.AddRange(copies);
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map, List<Component> copies)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            foreach (var c in original.components.Where(c => !c.destroyed))
            {
                var clone = (Component)c.CloneMembers();
                map[c] = clone;
                if (clone is MonoBehaviour b) b.awake = b.started = false;
                if (clone is Transform t) t.Reparent(parent);
                copy.Attach(clone);
                copies.Add(clone);
            }
            foreach (var child in original.transform.children.ToList())
                CopyTree(child.gameObject, copy.transform, map, copies);
            return copy;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Host).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) is Object o && map.TryGetValue(o, out var mapped)) array.SetValue(mapped, i);
                        f.SetValue(c, array);
                    }
                    else if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                }
        }

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var t in Tree(g.transform))
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static void Load()
        {
            string name = pendingLevel;
            ClearScene();
            Application.loadedLevelName = name;
            if (levels.TryGetValue(name, out var build)) build();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>The level goes at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        /// <summary>
        /// Only prints the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        public static void Quit() => Host.quit = true;
    }

    public enum KeyCode { Mouse0 }

    /// <summary>The host sets the mouse, the left button, the axes and the tilt before each frame.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        public static void SetMouseButton(bool down) => held = down;
        public static void SetAxis(string name, float value) => axes[name] = value;
        internal static void EndFrame() => wasHeld = held;
        internal static void Clear()
        {
            held = wasHeld = false;
            axes.Clear();
            mousePosition = acceleration = Vector3.zero;
        }

        /// <summary>
        /// Only button 0 is tracked, so any other button reads false here, unlike Unity, which
        /// reports each mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
        /// <summary>
        /// Only Fire1 exists here, bound to the left button, and any other name reads false; Unity
        /// looks buttons up in the Input Manager.
        /// </summary>
        public static bool GetButton(string name) => name == "Fire1" && GetMouseButton(0);
        public static bool GetButtonDown(string name) => name == "Fire1" && GetMouseButtonDown(0);
        public static bool GetButtonUp(string name) => name == "Fire1" && GetMouseButtonUp(0);
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonDown(0);
        /// <summary>
        /// An axis never set reads 0 here, whereas Unity throws an ArgumentException for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxisRaw(string name) => axes.TryGetValue(name, out var v) ? v : 0;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 unless the host changes it; Unity reports the real window size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
        public static bool showCursor { get; set; } = true;
    }

    /// <summary>Kept in memory; a key never set reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Both DrawLine overloads and DrawWireSphere do nothing here; Unity draws them in the
        /// Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
