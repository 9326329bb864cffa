// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour, coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Host.Sync(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // awoken: Awake ran; live: enabled and active (OnEnable ran); dead: being destroyed.
        internal bool awoken, live, started, dead;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This runs even on an inactive object; Unity refuses to start a coroutine there and
            // logs an error.
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Host.routines.Add(c);
            c.Advance();
            return c;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Host.time + time, rate = repeatRate });
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;

        // Whether what it waits for (not the end of the frame) has come.
        internal bool Ready => frame < Host.frame && !(wait is WaitForEndOfFrame)
            && (!(wait is WaitForSeconds) || Host.time >= resumeAt - Host.Eps)
            && (!(wait is Coroutine c) || c.done);

        // Runs until the next yield; a yielded IEnumerator runs nested.
        internal void Advance()
        {
            try
            {
                while (stack.Count > 0)
                {
                    var e = stack.Peek();
                    if (!e.MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    if (e.Current is IEnumerator n)
                    {
                        stack.Push(n);
                        continue;
                    }
                    wait = e.Current;
                    frame = Host.frame;
                    if (wait is WaitForSeconds w) resumeAt = Host.time + w.seconds;
                    return;
                }
            }
            catch (System.Exception ex)
            {
                Debug.Log(ex);
            }
            Stop();
            // Those waiting for it go on at once.
            foreach (var r in Host.routines.ToArray())
                if (r.wait == this)
                {
                    r.wait = null;
                    r.Advance();
                }
        }

        internal void Stop()
        {
            done = true;
            Host.routines.Remove(this);
        }
    }
}
