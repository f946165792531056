// Stand-in for the DOTween package: tweens of positions, rotations, colours, fades and light
// intensity that advance with scaled time each frame, with their ease, relative flag and
// OnComplete; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Add queues each tween and hooks Update onto the frame; on its first frame a tween runs
    /// Begin, which reads the start value (and adds the end value when relative), and each frame it
    /// advances elapsed by Time.deltaTime, passes the progress through Evaluate and applies it. At
    /// progress 1 the exact end is applied, the tween is dropped and OnComplete then runs. A
    /// duration of zero or less finishes on the first frame. A tween made by To has no target and
    /// is never dropped early.
    /// </summary>
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only five eases exist in this stub, while DOTween offers many more, such as InSine or
    /// OutElastic.
    /// </summary>
    public enum Ease { Linear, OutQuad, InOutQuad, OutCubic, OutBounce }
    /// <summary>
    /// DOTween also has FastBeyond360 and WorldAxisAdd, which this stub lacks.
    /// </summary>
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum AxisConstraint { None = 0, Y = 4 }

    public abstract class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool relative, started;
        internal TweenCallback onComplete;

        internal abstract void Begin();
        internal abstract void Apply(float t);

        internal static float Evaluate(Ease e, float t)
        {
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 2) / 2f;
                case Ease.OutCubic: return 1f - (float)Math.Pow(1f - t, 3);
                case Ease.OutBounce: return Bounce(t);
                default: return 1f - (1f - t) * (1f - t);
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal override void Begin() { begin?.Invoke(); }
        internal override void Apply(float t) { apply(t); }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(Object target, float duration, Action<Tweener> setup)
        {
            // hooked again each time: Engine.Reset (a new run) drops the frame's listeners
            Engine.Frame -= Update;
            Engine.Frame += Update;
            var t = new Tweener { target = target, duration = duration };
            setup(t);
            tweens.Add(t);
            return t;
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToList())
            {
                if (!(t.target is null) && t.target == null) { tweens.Remove(t); continue; }
                if (!t.started) { t.started = true; t.Begin(); }
                t.elapsed += Time.deltaTime;
                float k = t.duration <= 0 ? 1f : Math.Min(1f, t.elapsed / t.duration);
                t.Apply(k >= 1f ? 1f : Tween.Evaluate(t.ease, k));
                if (k >= 1f)
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }

        /// <summary>
        /// Only the Vector3 form of To exists in this stub, while DOTween also has forms for
        /// floats, colours, quaternions and other types.
        /// </summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(null, duration, tw =>
            {
                Vector3 from = Vector3.zero, to = endValue;
                tw.begin = () => { from = getter(); if (tw.relative) to = from + endValue; };
                tw.apply = k => setter(Vector3.LerpUnclamped(from, to, k));
            });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t.relative = isRelative; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, Vector3 end, float duration, bool local, Func<Vector3, Vector3, Vector3> pick)
        {
            return DOTween.Add(tr, duration, tw =>
            {
                Vector3 from = Vector3.zero, to = end;
                tw.begin = () =>
                {
                    from = local ? tr.localPosition : tr.position;
                    to = pick(from, tw.relative ? from + end : end);
                };
                tw.apply = k =>
                {
                    Vector3 v = Vector3.LerpUnclamped(from, to, k);
                    if (local) tr.localPosition = v; else tr.position = v;
                };
            });
        }

        /// <summary>
        /// The snapping argument is ignored in this stub, while in DOTween true rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return Move(t, end, duration, false, (from, to) => to);
        }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration, bool snapping = false)
        {
            return Move(t, end, duration, true, (from, to) => to);
        }
        public static Tweener DOLocalMoveX(this Transform t, float endX, float duration, bool snapping = false)
        {
            return Move(t, new Vector3(endX, 0, 0), duration, true, (from, to) => new Vector3(to.x, from.y, from.z));
        }

        static Tweener Rotate(Transform tr, Vector3 end, float duration, RotateMode mode, bool local)
        {
            return DOTween.Add(tr, duration, tw =>
            {
                Quaternion start = Quaternion.identity;
                Vector3 fromE = Vector3.zero, toE = end;
                tw.begin = () =>
                {
                    start = local ? tr.localRotation : tr.rotation;
                    fromE = start.eulerAngles;
                    toE = tw.relative ? fromE + end : end;
                    if (mode == RotateMode.Fast && !tw.relative)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            float d = Mathf.Repeat(toE[i] - fromE[i] + 180f, 360f) - 180f;
                            toE[i] = fromE[i] + d;
                        }
                    }
                };
                tw.apply = k =>
                {
                    Quaternion q = mode == RotateMode.LocalAxisAdd
                        ? start * Quaternion.Euler(end * k)
                        : Quaternion.Euler(Vector3.LerpUnclamped(fromE, toE, k));
                    if (local) tr.localRotation = q; else tr.rotation = q;
                };
            });
        }

        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, end, duration, mode, false);
        }
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(t, end, duration, mode, true);
        }
        public static Tweener DORotateQuaternion(this Transform t, Quaternion end, float duration)
        {
            return DOTween.Add(t, duration, tw =>
            {
                Quaternion from = Quaternion.identity;
                tw.begin = () => { from = t.rotation; };
                tw.apply = k => { t.rotation = Quaternion.SlerpUnclamped(from, end, k); };
            });
        }
        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration, AxisConstraint axis = AxisConstraint.None)
        {
            Vector3 dir = towards - t.position;
            if (axis == AxisConstraint.Y) dir.y = 0;
            Vector3 e = Quaternion.LookRotation(dir).eulerAngles;
            if (axis == AxisConstraint.Y) e = new Vector3(t.eulerAngles.x, e.y, t.eulerAngles.z);
            return Rotate(t, e, duration, RotateMode.Fast, false);
        }

        static Tweener Colour(Object target, Func<Color> get, Action<Color> set, Color end, bool alphaOnly)
        {
            return DOTween.Add(target, 0, tw =>
            {
                Color from = Color.white;
                tw.begin = () => { from = get(); };
                tw.apply = k =>
                {
                    Color to = alphaOnly ? new Color(from.r, from.g, from.b, end.a) : end;
                    set(new Color(from.r + (to.r - from.r) * k, from.g + (to.g - from.g) * k, from.b + (to.b - from.b) * k, from.a + (to.a - from.a) * k));
                };
            });
        }

        public static Tweener DOColor(this Graphic g, Color end, float duration)
        {
            var t = Colour(g, () => g.color, c => g.color = c, end, false);
            t.duration = duration;
            return t;
        }
        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            var t = Colour(g, () => g.color, c => g.color = c, new Color(0, 0, 0, end), true);
            t.duration = duration;
            return t;
        }
        public static Tweener DOFade(this AudioSource s, float end, float duration)
        {
            return DOTween.Add(s, duration, tw =>
            {
                float from = 0;
                tw.begin = () => { from = s.volume; };
                tw.apply = k => { s.volume = from + (end - from) * k; };
            });
        }
        public static Tweener DOIntensity(this Light l, float end, float duration)
        {
            return DOTween.Add(l, duration, tw =>
            {
                float from = 0;
                tw.begin = () => { from = l.intensity; };
                tw.apply = k => { l.intensity = from + (end - from) * k; };
            });
        }
    }
}
