// Stand-in for the Unity engine (UnityEngine): Object, with Destroy, DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => this == o as Object;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj) Host.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, true);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        // Copies the whole hierarchy; references inside it point at the copies. Awake waits for the complete copy.
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            Host.defer++;
            int mark = Host.queue.Count;
            var copy = Clone(src, map, made);
            copy.name = src.name + "(Clone)";
            foreach (var c in made)
                CopyFields(c, map);
            if (worldPositionStays) copy.transform.localPosition = src.transform.position;
            copy.transform.SetParent(parent, worldPositionStays);
            Host.queue.RemoveRange(mark, Host.queue.Count - mark);
            foreach (var c in made)
                Host.Sync((Component)map[c]);
            Host.defer--;
            Host.Flush();
            return (T)map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            var g = new GameObject(src.name) { activeSelf = src.activeSelf };
            Transform st = src.transform, t = g.transform;
            t.localPosition = st.localPosition;
            t.localEulerAngles = st.localEulerAngles;
            t.localScale = st.localScale;
            map[src] = g;
            map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
                made.Add(c);
            }
            foreach (var ch in st.children.ToArray())
                Clone(ch.gameObject, map, made).transform.SetParent(t, false);
            return g;
        }

        // Fields from the component's own class down to (not including) the engine's base classes.
        static void CopyFields(Component from, Dictionary<Object, Object> map)
        {
            var to = (Component)map[from];
            // Every field is copied, private and non-serialized ones too; Unity's Instantiate
            // copies only serialized fields and leaves the rest at their initial values.
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out var m) ? m : o;
                case Delegate d:
                    return d.Target is Object t && map.TryGetValue(t, out var mt) ? Delegate.CreateDelegate(d.GetType(), mt, d.Method) : d;
                case UnityEventBase e:
                    var ne = (UnityEventBase)Activator.CreateInstance(e.GetType());
                    // Every listener is carried over, remapped into the copy; Unity copies only
                    // persistent listeners, not those added with AddListener.
                    foreach (var c in e.calls) ne.calls.Add((Delegate)CopyValue(c, map));
                    return ne;
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            // Other values, such as plain class instances, stay shared by original and copy; Unity
            // makes separate copies of serializable ones.
            return v;
        }
    }
}
