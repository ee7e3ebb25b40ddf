// Stand-in for DOTween (DG.Tweening): tweens move their value linearly over frames on Host.Tick and call their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Ease curves; every tween here runs linearly.</summary>
    public enum Ease { Unset, Linear, Flash }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        /// <summary>Reads the start value on the first tick and returns the setter for progress 0..1.</summary>
        internal Func<Action<float>> startup;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool started;
        internal TweenCallback onStart, onComplete;
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        static DOTween()
        {
            Host.Tick += Update;
            Host.Resetting += s_Tweens.Clear;
        }

        /// <summary>True while a tween on this target has not completed or been dropped.</summary>
        public static bool IsTweening(object targetOrId)
        {
            foreach (Tween t in s_Tweens)
                if (ReferenceEquals(t.target, targetOrId))
                    return true;
            return false;
        }

        /// <summary>Drops the tweens on this target unfinished, without their OnComplete; returns how many.</summary>
        internal static int Kill(object target)
        {
            return s_Tweens.RemoveAll(t => ReferenceEquals(t.target, target));
        }

        internal static Tweener Add(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            Tweener t = new Tweener { target = target, duration = duration, startup = startup };
            s_Tweens.Add(t);
            return t;
        }

        /// <summary>
        /// One frame: a new tween reads its start value and fires OnStart, then every tween advances by Time.deltaTime;
        /// finished ones are set to their end value and fire OnComplete. Tweens whose target was destroyed are dropped.
        /// </summary>
        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(t))
                    continue;
                if (t.target == null)
                {
                    s_Tweens.Remove(t);
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.apply = t.startup();
                    if (t.onStart != null)
                        t.onStart();
                }
                t.elapsed += dt;
                bool done = t.loops >= 0 && t.elapsed >= t.duration * t.loops;
                t.apply(done || t.duration <= 0f ? 1f : t.elapsed % t.duration / t.duration);
                if (done)
                {
                    s_Tweens.Remove(t);
                    if (t.onComplete != null)
                        t.onComplete();
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease argument is ignored and every tween here runs linearly. DOTween instead shapes
        /// progress with the chosen ease, and uses OutQuad when none is set.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }

        /// <summary>-1 loops forever (and never completes); 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops < 0 ? -1 : loops; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOKill has a complete flag that jumps the tweens to their end values first.
        /// Here tweens are always dropped unfinished, and their OnComplete never runs.
        /// </summary>
        public static int DOKill(this Component target) { return DOTween.Kill(target); }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = from + (endValue - from) * p;
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Swings the scale out by punch and back, dying down; ends where it started.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localScale;
                // Elasticity is ignored: the scale swings through vibrato half-waves of a sine,
                // fading linearly to the start value. DOTween uses elasticity to set how far the
                // punch bounces back beyond the starting size.
                return p => target.localScale = from + punch * (float)(Math.Sin(p * Math.PI * Math.Max(1, vibrato)) * (1 - p));
            });
        }

        /// <summary>Shakes localPosition in x/y by up to strength, dying down; ends where it started.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p =>
                {
                    // The shake follows a fixed path whose angle grows steadily with progress, so
                    // every run moves the same way. DOTween picks random shake directions,
                    // governed by its randomness parameter.
                    double a = p * Math.Max(1, vibrato) * 2.0 * Math.PI * 1.618;
                    target.localPosition = from + new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0f) * (strength * (1 - p));
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return p => target.localPosition = from + (endValue - from) * p;
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.localPosition.x;
                return p =>
                {
                    Vector3 v = target.localPosition;
                    v.x = from + (endValue - from) * p;
                    target.localPosition = v;
                };
            });
        }

        /// <summary>Fast takes the short way round on each axis; FastBeyond360 turns by the full difference.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 delta = endValue - from;
                if (mode == RotateMode.Fast)
                    delta = new Vector3(Wrap(delta.x), Wrap(delta.y), Wrap(delta.z));
                return p => target.eulerAngles = from + delta * p;
            });
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle > 180f ? angle - 360f : angle <= -180f ? angle + 360f : angle;
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.alpha;
                return p => target.alpha = from + (endValue - from) * p;
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.color.a;
                return p =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * p;
                    target.color = c;
                };
            });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.fillAmount;
                return p => target.fillAmount = from + (endValue - from) * p;
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return p =>
                {
                    Vector2 v = target.anchoredPosition;
                    v.x = from + (endValue - from) * p;
                    target.anchoredPosition = v;
                };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                float from = target.anchoredPosition.y;
                return p =>
                {
                    Vector2 v = target.anchoredPosition;
                    v.y = from + (endValue - from) * p;
                    target.anchoredPosition = v;
                };
            });
        }
    }
}
