// Stand-in for DOTween's shortcuts (DG.Tweening): the DO… methods on transforms, graphics and texts, and DOKill.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float e) => e == 1 ? b : a + (b - a) * e;

        static Vector3 L(Vector3 a, Vector3 b, float e) => new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e));

        static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end) =>
            new Tweener(target, duration, () => { float a = get(); return e => set(L(a, end, e)); });

        // The end angle as the nearest turn from the start, so the rotation takes the short way.
        static float Near(float from, float to)
        {
            float d = (to - from) % 360;
            return from + (d > 180 ? d - 360 : d < -180 ? d + 360 : d);
        }

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
            new Tweener(t, duration, () => { Vector3 a = t.position; return e => t.position = L(a, end, e); });

        public static Tweener DOMoveX(this Transform t, float end, float duration) =>
            To(t, duration, () => t.position.x, x => { Vector3 v = t.position; v.x = x; t.position = v; }, end);

        public static Tweener DOMoveY(this Transform t, float end, float duration) =>
            To(t, duration, () => t.position.y, y => { Vector3 v = t.position; v.y = y; t.position = v; }, end);

        /// <summary>
        /// The mode argument is not read; each axis always turns the short way from its current
        /// Euler angle, while DOTween follows the mode it is given.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(t, duration, () =>
            {
                Vector3 a = t.eulerAngles, b = new Vector3(Near(a.x, end.x), Near(a.y, end.y), Near(a.z, end.z));
                return e => t.eulerAngles = L(a, b, e);
            });

        public static Tweener DOScale(this Transform t, float end, float duration) =>
            new Tweener(t, duration, () => { Vector3 a = t.localScale; return e => t.localScale = L(a, new Vector3(end, end, end), e); });

        public static Tweener DOScaleX(this Transform t, float end, float duration) =>
            To(t, duration, () => t.localScale.x, x => { Vector3 v = t.localScale; v.x = x; t.localScale = v; }, end);

        public static Tweener DOScaleZ(this Transform t, float end, float duration) =>
            To(t, duration, () => t.localScale.z, z => { Vector3 v = t.localScale; v.z = z; t.localScale = v; }, end);

        public static Tweener DOFade(this Graphic g, float end, float duration) =>
            To(g, duration, () => g.color.a, x => { Color c = g.color; c.a = x; g.color = c; }, end);

        public static Tweener DOColor(this Graphic g, Color end, float duration) =>
            new Tweener(g, duration, () =>
            {
                Color a = g.color;
                return e => g.color = new Color(L(a.r, end.r, e), L(a.g, end.g, e), L(a.b, end.b, e), L(a.a, end.a, e));
            });

        // Types the text out: the first share of end's characters as the tween goes.
        public static Tweener DOText(this Text t, string end, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) =>
            new Tweener(t, duration, () => e => t.text = end.Substring(0, (int)Math.Round(end.Length * e)));

        // Kills the target's tweens (their OnKill runs), completing them first when asked; a null target has none.
        public static int DOKill(this Component target, bool complete = false) => Tweener.Kill(target, complete);
    }
}
