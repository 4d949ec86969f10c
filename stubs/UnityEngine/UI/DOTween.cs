// Stand-in for the DOTween package (not the real package): tweens that move a value on the frame clock,
// set the end value after their duration and then run OnComplete.
using System;
using System.Collections.Generic;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Runs tweens from one static list that the host's frame hook advances: each tween reads its
    /// start value on its first update, is set from elapsed time over duration, and once its
    /// duration is reached takes its end value, leaves the list and then runs its OnComplete.
    /// Nothing moves unless the frame hook runs, and the reset hook empties the list.
    /// </summary>
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool relative;
        internal bool active = true;

        /// <summary>The object the tween changes (DOKill/DOTween.Kill find tweens by it).</summary>
        public object target;

        public TweenCallback onComplete;

        /// <summary>Reads the start value (on the first update, as the package does).</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at the given fraction (0 to 1) of the way.</summary>
        internal abstract void Apply(float fraction);
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tween of one value, read and written through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, T> add;
        readonly T endValue;
        T from, to;

        internal ValueTweener(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            from = getter();
            to = relative ? add(from, endValue) : endValue;
            started = true;
        }

        internal override void Apply(float fraction) { setter(fraction >= 1f ? to : lerp(from, to, fraction)); }
    }

    /// <summary>The running tweens, advanced once a frame by the engine's frame hook.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            EngineHost.FrameHooks += Update;
            EngineHost.ResetHooks += () => tweens.Clear();
        }

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        static bool TargetGone(Tween t)
        {
            return t.target is UnityEngine.Object o && o == null;
        }

        static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (TargetGone(t)) { Remove(t); continue; }
                if (!t.started) t.Startup();
                t.elapsed += deltaTime;
                if (t.elapsed >= t.duration) Finish(t);
                else t.Apply(t.duration <= 0f ? 1f : t.elapsed / t.duration);
            }
        }

        static void Remove(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        static void Finish(Tween t)
        {
            if (!t.started) t.Startup();
            t.Apply(1f);
            Remove(t);
            if (t.onComplete != null) t.onComplete();
        }

        /// <summary>Stops the tweens of a target; with complete, sets their end values and runs OnComplete first.</summary>
        internal static int Kill(object target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !Equals(t.target, target)) continue;
                n++;
                if (complete && !TargetGone(t)) Finish(t);
                else Remove(t);
            }
            return n;
        }
    }

    public static class DOTween
    {
        /// <summary>Kills the tweens whose target is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false) { return TweenManager.Kill(targetOrId, complete); }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>The end value is added to the start value.</summary>
        public static T SetRelative<T>(this T t) where T : Tween
        {
            if (t != null && !t.started) t.relative = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new ValueTweener<Vector3>(target, () => target.position, v => target.position = v,
                endValue, duration, (a, b, f) => Vector3Plugin.Lerp(a, b, f, snapping), (a, b) => a + b));
        }

        /// <summary>Kills the tweens of the component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) { return TweenManager.Kill(target, complete); }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            if (endValue < 0f) endValue = 0f; else if (endValue > 1f) endValue = 1f;
            return TweenManager.Add(new ValueTweener<float>(target, () => target.volume, v => target.volume = v,
                endValue, duration, (a, b, f) => FloatPlugin.Lerp(a, b, f, false), (a, b) => a + b));
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.alpha, v => target.alpha = v,
                endValue, duration, (a, b, f) => FloatPlugin.Lerp(a, b, f, false), (a, b) => a + b));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new ValueTweener<float>(target, () => target.anchoredPosition.x,
                v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y),
                endValue, duration, (a, b, f) => FloatPlugin.Lerp(a, b, f, snapping), (a, b) => a + b));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(new ValueTweener<Vector2>(target, () => target.sizeDelta, v => target.sizeDelta = v,
                endValue, duration, (a, b, f) => Vector2Plugin.Lerp(a, b, f, snapping), (a, b) => a + b));
        }
    }
}

namespace DG.Tweening.Plugins
{
    /// <summary>Linear interpolation of a float (snapping rounds to whole numbers).</summary>
    public static class FloatPlugin
    {
        internal static float Lerp(float a, float b, float f, bool snapping)
        {
            // The fraction is used as given, with no easing curve, so every tween here moves
            // linearly, unlike DOTween, whose default ease is OutQuad.
            float v = a + (b - a) * f;
            return snapping ? (float)Math.Round(v) : v;
        }
    }

    public static class Vector2Plugin
    {
        internal static Vector2 Lerp(Vector2 a, Vector2 b, float f, bool snapping)
        {
            return new Vector2(FloatPlugin.Lerp(a.x, b.x, f, snapping), FloatPlugin.Lerp(a.y, b.y, f, snapping));
        }
    }

    public static class Vector3Plugin
    {
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f, bool snapping)
        {
            return new Vector3(FloatPlugin.Lerp(a.x, b.x, f, snapping), FloatPlugin.Lerp(a.y, b.y, f, snapping),
                FloatPlugin.Lerp(a.z, b.z, f, snapping));
        }
    }
}
