// Stand-in for DOTween (DG.Tweening): tweens over their duration, driven by the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { Unset, Linear, OutQuad, InQuad, InOutQuad }

    public class Tween
    {
        internal UnityEngine.Object mTarget;
        internal float mDuration, mElapsed;
        internal Ease mEase = Ease.OutQuad;
        internal Action<float> mApply;
        internal TweenCallback mOnComplete;
        internal bool mKilled;

        /// <summary>
        /// InOutQuad and Unset ease the same as OutQuad here, whereas DOTween gives InOutQuad its
        /// own in-and-out curve.
        /// </summary>
        internal float Eased(float t) => mEase == Ease.Linear ? t : mEase == Ease.InQuad ? t * t : 1 - (1 - t) * (1 - t);
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> mTweens = new List<Tween>();

        internal static Tweener Add(UnityEngine.Object target, float duration, Action<float> apply)
        {
            var t = new Tweener { mTarget = target, mDuration = duration, mApply = apply };
            mTweens.Add(t);
            return t;
        }

        public static void KillAll() => mTweens.Clear();

        /// <summary>Called by the engine each frame.</summary>
        public static void Update(float deltaTime)
        {
            foreach (var t in mTweens.ToList())
            {
                if (t.mKilled || !t.mTarget) { mTweens.Remove(t); continue; }
                t.mElapsed += deltaTime;
                float p = t.mDuration <= 0 ? 1 : Math.Min(1, t.mElapsed / t.mDuration);
                try
                {
                    t.mApply(p >= 1 ? 1 : t.Eased(p));
                    if (p < 1) continue;
                    mTweens.Remove(t);
                    t.mOnComplete?.Invoke();
                }
                catch (Exception e) { mTweens.Remove(t); Engine.Report(e); }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.mOnComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.mEase = ease; return t; }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// The complete argument is ignored and the tween just stops, while DOTween's Kill(true)
        /// first jumps the tween to its end and runs OnComplete.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false) { if (t != null) t.mKilled = true; }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform tr, Vector3 to, float d, Func<Vector3, Vector3, float, Vector3> path)
        {
            var from = tr.position;
            return DOTween.Add(tr, d, p => tr.position = path(from, to, p));
        }

        public static Tweener DOMove(this Transform t, Vector3 to, float duration) => Move(t, to, duration, Vector3.Lerp);
        public static Tweener DOMoveY(this Transform t, float to, float duration)
        {
            float from = t.position.y;
            return DOTween.Add(t, duration, p => t.position = new Vector3(t.position.x, Mathf.Lerp(from, to, p), t.position.z));
        }
        public static Tweener DOJump(this Transform t, Vector3 to, float jumpPower, int numJumps, float duration)
        {
            var tw = Move(t, to, duration, (a, b, p) => { float f = p * numJumps % 1; return Vector3.Lerp(a, b, p) + Vector3.up * (jumpPower * 4 * f * (1 - f)); });
            tw.mEase = Ease.Linear;
            return tw;
        }
        static readonly Dictionary<Transform, (Tween tween, Vector3 from)> mShakes = new Dictionary<Transform, (Tween, Vector3)>();
        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            // a shake started during another shakes around the same rest position
            var from = mShakes.TryGetValue(t, out var s) && !s.tween.mKilled && s.tween.mElapsed < s.tween.mDuration ? s.from : t.position;
            // Vibrato, randomness, snapping and fadeOut are ignored: a new random offset is drawn
            // each frame and always shrinks to zero, while DOTween with fadeOut false keeps full
            // strength to the end.
            var tw = DOTween.Add(t, duration, p => t.position = p >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (strength * (1 - p)));
            mShakes[t] = (tw, from);
            return tw;
        }
        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            var from = t.localScale;
            return DOTween.Add(t, duration, p => t.localScale = Vector3.Lerp(from, to, p));
        }
        public static Tweener DOScale(this Transform t, float to, float duration) => t.DOScale(new Vector3(to, to, to), duration);
        public static Tweener DOScaleY(this Transform t, float to, float duration)
        {
            float from = t.localScale.y;
            return DOTween.Add(t, duration, p => t.localScale = new Vector3(t.localScale.x, Mathf.Lerp(from, to, p), t.localScale.z));
        }
        public static Tweener DOFade(this Graphic g, float to, float duration)
        {
            float from = g.color.a;
            return DOTween.Add(g, duration, p => g.color = new Color(g.color.r, g.color.g, g.color.b, Mathf.Lerp(from, to, p)));
        }
        public static Tweener DOOrthoSize(this Camera c, float to, float duration)
        {
            float from = c.orthographicSize;
            return DOTween.Add(c, duration, p => c.orthographicSize = Mathf.Lerp(from, to, p));
        }
    }
}
