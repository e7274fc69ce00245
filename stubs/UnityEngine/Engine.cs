// Stand-in for the Unity engine (UnityEngine.dll), not Unity itself. Engine holds the host-only members,
// which Unity doesn't have: the level list, the start of a level and one frame of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        // Build order: the name of each level and what builds its objects.
        public static readonly List<KeyValuePair<string, Action>> Levels = new List<KeyValuePair<string, Action>>();
        // Every line logged, and what the GUI drew in the last frame.
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Drawn = new List<string>();
        public static bool Quit;
        public static int frameCount;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<KeyValuePair<double, Object>> timers = new List<KeyValuePair<double, Object>>();
        internal static bool building;
        internal static double clock;
        internal static string pending;
        static string last;
        static int repeats;

        // Starts the game afresh at a level, by index or by name.
        public static void Load(string level)
        {
            foreach (GameObject o in objects.ToList()) Destroy(o);
            routines.Clear(); timers.Clear();
            clock = 0; Time.time = 0; Time.timeScale = 1;
            Quit = false; pending = null;
            AudioListener.pause = false; AudioListener.volume = 1;
            Input.Clear(); Input.SetAxis(0); Input.SetAcceleration(Vector3.zero); GUI.SetClick(null);
            Build(level);
        }

        static void Build(string level)
        {
            int index;
            if (!int.TryParse(level, out index)) index = Levels.FindIndex(l => l.Key == level);
            if (index < 0 || index >= Levels.Count) { Debug.LogError("Level '" + level + "' is not in the level list"); return; }
            building = true;
            try { Levels[index].Value(); }
            finally { building = false; }
            Application.loadedLevel = index;
            Enable(objects.ToList().SelectMany(o => o.components), false);
        }

        // A prefab: an object and its children that are kept out of the scene until instantiated.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in go.Tree()) objects.Remove(o);
            return go;
        }

        public static void Frame()
        {
            frameCount++;
            // Each frame is a fixed 1/60 s scaled by timeScale, unlike Unity, which measures the
            // real time between frames.
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;

            foreach (MonoBehaviour b in Behaviours(false))
                if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours(true)) if (Live(b)) Call(b, "Update");
            foreach (Coroutine c in routines.ToList())
            {
                if (!Live(c.owner)) routines.Remove(c);
                else if (c.frame < frameCount && clock >= c.resumeAt) Step(c);
            }
            foreach (MonoBehaviour b in Behaviours(true)) if (Live(b)) Call(b, "LateUpdate");
            Drawn.Clear();
            // OnGUI runs once per script per frame; Unity calls it at least twice, for layout and
            // repaint, and again for input events.
            foreach (MonoBehaviour b in Behaviours(true))
                if (Live(b)) { GUI.Reset(); Call(b, "OnGUI"); }
            GUI.SetClick(null);

            // Bodies only move by their velocity, after OnGUI; Unity's physics also applies
            // gravity and collisions and runs before Update.
            foreach (Rigidbody r in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null).ToList())
                r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
            foreach (var t in timers.Where(t => clock >= t.Key).ToList()) { timers.Remove(t); Destroy(t.Value); }
            Input.Clear();

            if (pending != null)
            {
                string level = pending;
                pending = null;
                foreach (GameObject o in objects.Where(o => !o.keep && o.transform.parent == null).ToList()) Destroy(o);
                routines.RemoveAll(c => !Live(c.owner));
                Build(level);
            }
        }

        static List<MonoBehaviour> Behaviours(bool started)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(b => b.started || !started).ToList();
        }

        static bool Live(MonoBehaviour b) { return b && b.gameObject.activeInHierarchy && b.enabled; }

        // Awake (once) and OnEnable, for the components of active objects.
        internal static void Enable(IEnumerable<Component> components, bool again)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.gameObject.activeInHierarchy || (b.awoken && !again)) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                if (Live(b)) Call(b, "OnEnable");
            }
        }

        // Calls a message by name, public or not, as Unity does; an exception is logged and the game goes on.
        internal static object Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = null;
            // Matches by name and argument count only; Unity also calls a collision message
            // declared without its Collision parameter.
            for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        // Sends a message to every script on an object.
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { routines.Remove(c); return; }
                WaitForSeconds wait = c.routine.Current as WaitForSeconds;
                c.resumeAt = wait != null ? clock + wait.seconds : 0;
                c.frame = frameCount;
            }
            catch (Exception e) { routines.Remove(c); LogException(e); }
        }

        /// <summary>
        /// Removes at once and calls only OnDestroy, and only for a whole object, not a single
        /// component; Unity destroys after the frame's updates and calls OnDisable first.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                obj.destroyed = true;
                return;
            }
            foreach (GameObject o in go.Tree().ToList())
            {
                o.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList().ForEach(b => Call(b, "OnDestroy"));
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
            }
            go.transform.parent = null;
        }

        static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }

        // The console, with Unity's Collapse: a line that repeats the one before is counted, not printed again.
        internal static void Write(string line)
        {
            Log.Add(line);
            // Only back-to-back repeats are counted; Unity's Collapse merges identical messages
            // wherever they appear in the log.
            if (line == last) { repeats++; return; }
            if (repeats > 0) Console.WriteLine("  (repeated " + repeats + " more times)");
            last = line;
            repeats = 0;
            Console.WriteLine(line);
        }

        public static IEnumerable<string> Prefs() { return PlayerPrefs.Lines(); }
    }
}
