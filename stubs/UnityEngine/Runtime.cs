// A plain stand-in for the Unity engine, so that the game scripts run without it: time, input, the
// immediate-mode GUI (recorded, not drawn), and the host's side that runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed size, where Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static int? levelToLoad;
        public static int loadedLevel { get; private set; }
        /// <summary>At the frame's end the scene is cleared and laid out again by Host.Loader.</summary>
        public static void LoadLevel(int index) { levelToLoad = index; }
        /// <summary>
        /// The index only sets loadedLevel; Host.Loader is called without it, unlike Unity, which
        /// loads the scene with that build index.
        /// </summary>
        internal static void FinishLoad() { loadedLevel = levelToLoad.Value; levelToLoad = null; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetButtonDown(string buttonName) { return pressed.Contains(buttonName); }
        public static float GetAxis(string axisName) { float value; return axes.TryGetValue(axisName, out value) ? value : 0; }
    }

    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static GUISkin skin;
        internal static readonly List<string> drawn = new List<string>();
        public static void Box(Rect position, string text) { Draw("box " + text); }
        public static void Label(Rect position, Texture image) { Draw(image.name); }
        internal static void Draw(string what) { drawn.Add(string.Format("{0} (alpha {1:0.00})", what, color.a)); }
    }

    public class GUILayoutOption { }

    /// <summary>The layout calls are only accepted; labels are recorded as GUI's draws are.</summary>
    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Draw(image.name); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Draw(text); }
    }

    /// <summary>The host's side, not the engine's API: the scene, input, and one frame at a time.</summary>
    public static class Host
    {
        class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wakeAt; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>Lays the scene out; Application.LoadLevel calls it again.</summary>
        public static Action Loader;
        /// <summary>The scene's objects, active or not.</summary>
        public static IEnumerable<GameObject> Scene { get { return objects.Where(o => o.inScene); } }
        static IEnumerable<Component> Active { get { return Scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components); } }
        public static IList<string> Drawn { get { return GUI.drawn; } }

        /// <summary>A template, kept out of the running scene.</summary>
        public static GameObject Prefab(string name) { GameObject go = new GameObject(name); go.prefab = true; return go; }
        public static void Press(string buttonName) { Input.pressed.Add(buttonName); }
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            List<MonoBehaviour> live = Active.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per Step with this Step's deltaTime, while Unity runs
            // it on its own fixed timestep, zero or more times a frame.
            foreach (MonoBehaviour b in live) Call(b, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour b in live) Call(b, "Update");
            foreach (Routine r in routines.ToList())
                if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.time >= r.wakeAt && !Advance(r)) routines.Remove(r);
            GUI.drawn.Clear();
            // OnGUI is called once per Step, while Unity can call it several times a frame, once
            // per GUI event.
            foreach (MonoBehaviour b in live) Call(b, "OnGUI");
            foreach (KeyValuePair<GameObject, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                d.Key.transform.parent = null;
                Remove(d.Key);
            }
            Input.pressed.Clear();
            if (Application.levelToLoad != null)
            {
                Application.FinishLoad();
                Clear();
                Loader();
            }
        }

        public static void Clear()
        {
            objects.Clear();
            destroys.Clear();
            routines.Clear();
            touching.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r)) routines.Add(r);
        }

        static bool Advance(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            // A routine started during Update that yields null gets a wakeAt equal to Time.time,
            // so it advances again in the same Step; in Unity it resumes the next frame.
            r.wakeAt = Time.time + (wait != null ? wait.seconds : 0);
            return true;
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            if (!b.gameObject.activeInHierarchy) return;
            MethodInfo m = b.Method(method);
            if (m != null) m.Invoke(b, args);
        }

        /// <summary>OnTriggerEnter reaches both objects' behaviours once, when their colliders begin to overlap.</summary>
        static void Triggers()
        {
            List<Collider> colliders = Active.OfType<Collider>().ToList();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Every overlapping pair of active colliders counts, with no trigger flag or
                    // Rigidbody needed, unlike Unity. This stub sends neither OnTriggerStay nor
                    // OnTriggerExit.
                    if (!a.Overlaps(b)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", b);
                    foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, "OnTriggerEnter", a);
                }
            touching = now;
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
        }
    }
}
