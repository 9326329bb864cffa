// Stand-in for the Unity engine (UnityEngine): GameObject, its components and active state, and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        public Transform transform { get; }
        internal List<Component> components = new List<Component>();
        internal bool asset, keep, dying;
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Host.roots.Add(this);
        }

        public GameObject gameObject => this;

        // False for prefab assets and their children.
        public bool activeInHierarchy => activeSelf && !dying && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            Host.Sync(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        // Active objects only, this one first.
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(transform, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components)
                if (c is T x) list.Add(x);
            foreach (var ch in t.children)
                Collect(ch, list);
        }

        // Calls the named method on every script of this object, enabled or not.
        public void SendMessage(string methodName)
        {
            // A name no script has is passed over silently; Unity's SendMessage logs an error by
            // default when nothing receives it.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour) Host.Call(c, methodName);
        }

        // "/A/B" starts at a root; "A" or "A/B" anywhere. Active objects only.
        public static GameObject Find(string name)
        {
            var segs = name.TrimStart('/').Split('/');
            IEnumerable<Transform> start = name.StartsWith("/") ? Host.roots.ConvertAll(g => g.transform) : All();
            return Transform.Walk(start, segs, 0, true)?.gameObject;
        }

        static IEnumerable<Transform> All()
        {
            var stack = new List<Transform>();
            foreach (var g in Host.roots) stack.Add(g.transform);
            for (int i = 0; i < stack.Count; i++)
            {
                yield return stack[i];
                stack.AddRange(stack[i].children);
            }
        }
    }
}
