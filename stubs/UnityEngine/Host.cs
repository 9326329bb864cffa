// Stand-in for the Unity engine (UnityEngine): Host, the stand-in's own driver (not Unity API) that plays Unity's part.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        public static float frameTime = 0.02f;
        public static bool quitRequested;
        // Each frame after the Updates, coroutines and Invokes (DOTween ticks on it).
        public static event Action Frame;
        // On Reset, for the other stand-ins to clear their statics.
        public static event Action Resetting;

        internal const double Eps = 1e-4;
        internal static double time;
        internal static int frame, defer, scene, pendingScene = -1;
        internal static bool inFrame, mouseDown;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<MonoBehaviour> queue = new List<MonoBehaviour>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        // A prefab asset for Resources.Load: never wakes, is not found by GameObject.Find, outlives scene loads.
        public static GameObject Prefab(string path, string name)
        {
            var g = new GameObject(name) { asset = true };
            roots.Remove(g);
            prefabs[path] = g;
            return g;
        }

        // Runs build with Awake/OnEnable deferred until it returns, as a scene load does.
        public static void Building(Action build)
        {
            defer++;
            build?.Invoke();
            defer--;
            Flush();
        }

        public static void Key(KeyCode k) => keys.Add(k);

        public static void Press(GameObject go)
        {
            // Goes to each script with no collider or raycast; Unity sends OnMouseDown only to an
            // object with a collider under the pointer.
            if (go.activeInHierarchy) go.SendMessage("OnMouseDown");
        }

        public static void Run(float seconds)
        {
            double end = time + seconds - Eps;
            while (time < end) Step();
        }

        public static void Step()
        {
            inFrame = true;
            frame++;
            // Each frame adds the same frameTime, so Time.deltaTime never varies; Unity's frames
            // vary in length.
            time += frameTime;
            foreach (var b in live.ToArray())
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // Only Update is called per frame; Unity also runs FixedUpdate and LateUpdate, which
            // Step does not call.
            foreach (var b in live.ToArray())
                if (b.live && b.started) Call(b, "Update");
            foreach (var c in routines.ToArray())
                if (!c.done && c.Ready) c.Advance();
            foreach (var i in invokes.ToArray())
            {
                if (time < i.at - Eps) continue;
                if (i.rate > 0) i.at += i.rate;
                else invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
                else invokes.Remove(i);
            }
            Frame?.Invoke();
            foreach (var c in routines.ToArray())
                if (!c.done && c.wait is WaitForEndOfFrame)
                {
                    c.wait = null;
                    c.Advance();
                }
            while (doomed.Count > 0)
            {
                var d = doomed.ToArray();
                doomed.Clear();
                foreach (var o in d) DestroyNow(o);
            }
            inFrame = false;
            if (pendingScene >= 0) SceneManager.LoadNow();
            keys.Clear();
            mouseDown = false;
        }

        public static void Reset()
        {
            foreach (var g in roots.ToArray()) Erase(g);
            foreach (var g in prefabs.Values) Erase(g);
            roots.Clear();
            live.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            queue.Clear();
            scenes.Clear();
            prefabs.Clear();
            keys.Clear();
            Resources.loaded.Clear();
            PlayerPrefs.DeleteAll();
            SceneManager.Clear();
            Application.systemLanguage = SystemLanguage.English;
            time = 0;
            frame = defer = scene = 0;
            pendingScene = -1;
            inFrame = mouseDown = quitRequested = false;
            Resetting?.Invoke();
        }

        static void Erase(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var ch in g.transform.children) Erase(ch.gameObject);
        }

        // Brings a script's lifecycle in line with its state: Awake, OnEnable, OnDisable.
        internal static void Sync(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (defer > 0)
            {
                queue.Add(b);
                return;
            }
            var go = b.gameObject;
            if (!b.awoken && !b.dead && go.activeInHierarchy)
            {
                b.awoken = true;
                live.Add(b);
                Call(b, "Awake");
            }
            bool on = b.awoken && !b.dead && b.isEnabled && go.activeInHierarchy;
            if (on && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
            else if (!on && b.live)
            {
                b.live = false;
                if (b.dead || !go.activeInHierarchy)
                    foreach (var r in routines.ToArray())
                        if (r.owner == b) r.Stop();
                Call(b, "OnDisable");
            }
        }

        internal static void SyncTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Sync(c);
            foreach (var ch in g.transform.children.ToArray()) SyncTree(ch.gameObject);
        }

        internal static void Flush()
        {
            while (defer == 0 && queue.Count > 0)
            {
                var q = queue.ToArray();
                queue.Clear();
                foreach (var b in q) Sync(b);
            }
        }

        static void Tree(GameObject g, List<GameObject> all)
        {
            all.Add(g);
            foreach (var ch in g.transform.children) Tree(ch.gameObject, all);
        }

        // OnDisable and OnDestroy run while the object is still in the tree; then it is gone.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            var gos = new List<GameObject>();
            var comps = new List<Component>();
            if (o is GameObject g)
            {
                Tree(g, gos);
                foreach (var x in gos)
                {
                    x.dying = true;
                    comps.AddRange(x.components);
                }
            }
            else comps.Add((Component)o);
            foreach (var c in comps)
                if (c is MonoBehaviour b)
                {
                    b.dead = true;
                    Sync(b);
                }
            foreach (var c in comps)
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
            foreach (var c in comps)
            {
                c.destroyed = true;
                if (c is MonoBehaviour b) live.Remove(b);
            }
            if (o is Component oc) oc.gameObject.components.Remove(oc);
            else
            {
                var t = ((GameObject)o).transform;
                if (t.parent == null) roots.Remove((GameObject)o);
                else t.parent.children.Remove(t);
                foreach (var x in gos) x.destroyed = true;
            }
        }

        // Calls a method by name (private ones too) as Unity does; an exception is logged, not thrown.
        internal static void Call(object target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == 0) m = mi;
                methods[key] = m;
            }
            if (m == null) return;
            try
            {
                var r = m.Invoke(target, null);
                // Any method returning IEnumerator starts as a coroutine here, Awake and Update
                // included; Unity allows that for Start but not for those two.
                if (r is System.Collections.IEnumerator e) ((MonoBehaviour)target).StartCoroutine(e);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
