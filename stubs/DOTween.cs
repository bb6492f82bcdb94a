// Stand-in for the DOTween tween library (DG.Tweening): linear tweens of a float, advanced by the
// engine's frames. Ease values are taken and ignored.
using Math = System.Math;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutExpo, InExpo }
    public enum LoopType { Yoyo }
    public delegate void TweenCallback();
    public delegate void DOSetter<T>(T value);

    public class Tweener
    {
        internal Object target;
        internal System.Func<float> getter;
        internal System.Action<float> setter;
        internal float to, duration;
        float from, delay, elapsed;
        int loops = 1;
        LoopType loopType;
        TweenCallback onComplete;
        bool started;

        /// <summary>
        /// The ease is ignored, so every tween here is linear, unlike DOTween, which applies the
        /// chosen ease curve.
        /// </summary>
        public Tweener SetEase(Ease ease) => this;
        public Tweener SetDelay(float seconds) { delay = seconds; return this; }
        public Tweener SetLoops(int count, LoopType type) { loops = count; loopType = type; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        /// <summary>Moves the value on; true once the tween has ended.</summary>
        internal bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay) return false;
            if (!started) { started = true; from = getter(); }
            float time = Math.Min(elapsed - delay, duration * loops);
            int loop = duration > 0 ? Math.Min((int)(time / duration), loops - 1) : loops - 1;
            float progress = duration > 0 ? time / duration - loop : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) progress = 1 - progress;
            setter(from + (to - from) * progress);
            bool ended = time >= duration * loops;
            if (ended && onComplete != null) onComplete();
            return ended;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Add(null, () => startValue, v => setter(v), endValue, duration);

        internal static Tweener Add(Object target, System.Func<float> getter, System.Action<float> setter, float to, float duration)
        {
            var tween = new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration };
            if (duration <= 0) setter(to);
            tweens.Add(tween);
            return tween;
        }

        /// <summary>A tween whose target was destroyed is killed, as the library's safe mode does.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                bool ended = true;
                if (tween.target is null || tween.target != null) Engine.Guard(() => ended = tween.Step(deltaTime));
                if (ended) tweens.Remove(tween);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration) =>
            DOTween.Add(target, () => target.anchoredPosition.x, v => target.anchoredPosition = new Vector2(v, target.anchoredPosition.y), endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration) =>
            DOTween.Add(target, () => target.anchoredPosition.y, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v), endValue, duration);

        /// <summary>
        /// Only localScale.x is read as the start value, so a non-uniform scale becomes uniform at
        /// the first step. DOTween tweens each axis from its own value.
        /// </summary>
        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.Add(target, () => target.localScale.x, v => target.localScale = new Vector3(v, v, v), endValue, duration);

        public static Tweener DOValue(this Slider target, float endValue, float duration) =>
            DOTween.Add(target, () => target.value, v => target.value = v, endValue, duration);
    }
}
