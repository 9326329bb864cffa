// Stand-in for DOTween (DG.Tweening): tweens that run over the host's frames, with eases, loops and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad, InBack, OutBack, InOutQuart }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast }

    public enum ScrambleMode { None }

    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new List<Tweener>();

        static Tweener()
        {
            Host.Frame += () =>
            {
                foreach (Tweener t in running.ToArray())
                {
                    if (running.Contains(t)) t.Advance(Time.deltaTime);
                }
            };
            Host.Resetting += running.Clear;
        }

        internal readonly UnityEngine.Object target;
        readonly float duration;
        readonly Func<Action<float>> start;
        Action<float> set;
        float elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete, onKill;

        // start reads the start value when the tween first runs and returns the setter for an eased 0..1.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> start)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

        /// <summary>
        /// A loops value of -1, which DOTween takes as endless, is not special here: total turns
        /// negative and the tween ends on its first frame.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        public Tweener OnKill(TweenCallback action) { onKill = action; return this; }

        void Advance(float dt)
        {
            if (target == null)
            {
                running.Remove(this);
                return;
            }
            if (set == null) set = start();
            elapsed += dt;
            float total = duration * loops;
            float e = Math.Min(elapsed, total);
            int loop = duration > 0 ? Math.Min((int)(e / duration), loops - 1) : loops - 1;
            float p = duration > 0 ? (e - loop * duration) / duration : 1;
            set(Eased(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
            if (elapsed >= total)
            {
                running.Remove(this);
                Call(onComplete);
                Call(onKill);
            }
        }

        // A callback's exception is logged, as DOTween does, and the tweens go on.
        static void Call(TweenCallback c)
        {
            try
            {
                c?.Invoke();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        float Eased(float p)
        {
            const float s = 1.70158f;
            if (p <= 0 || p >= 1) return p <= 0 ? 0 : 1;
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InBack: return p * p * ((s + 1) * p - s);
                case Ease.OutBack: p -= 1; return p * p * ((s + 1) * p + s) + 1;
                case Ease.InOutQuart: return p < 0.5f ? 8 * p * p * p * p : 1 - 8 * (p - 1) * (p - 1) * (p - 1) * (p - 1);
                default: return p * (2 - p);
            }
        }

        internal static int Kill(UnityEngine.Object target, bool complete = false)
        {
            List<Tweener> killed = running.FindAll(t => ReferenceEquals(t.target, target));
            foreach (Tweener t in killed)
            {
                if (complete)
                {
                    t.Advance(float.PositiveInfinity);
                    continue;
                }
                running.Remove(t);
                Call(t.onKill);
            }
            return killed.Count;
        }
    }
}
