// Stand-in for the DOTween tween library (DG.Tweening): the tweens the game starts, run linearly
// on the engine's frames over virtual time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal bool started;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }
    }

    public class Tweener : Tween
    {
    }

    /// <summary>Steps the tweens each frame, from the value at their start to the end value;
    /// OnComplete runs once after the last step.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add(object target, float duration, Action begin, Action<float> apply)
        {
            if (instance == null)
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            Tweener tween = new Tweener();
            tween.target = target;
            tween.duration = duration;
            tween.begin = begin;
            tween.apply = apply;
            instance.tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            return instance == null ? 0 : instance.tweens.RemoveAll(t => t.target == target);
        }

        void Update()
        {
            foreach (Tween tween in new List<Tween>(tweens))
            {
                if (!tweens.Contains(tween))
                    continue;
                if (tween.target is UnityEngine.Object o && o == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (tween.delay > 0)
                {
                    tween.delay -= Time.deltaTime;
                    continue;
                }
                if (!tween.started)
                {
                    tween.started = true;
                    tween.begin();
                }
                tween.elapsed += Time.deltaTime;
                // Progress is elapsed time over duration with no easing in this stub, whereas
                // DOTween applies its default ease, OutQuad, unless another is set.
                float t = tween.duration <= 0 ? 1 : Math.Min(1f, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t >= 1)
                {
                    tweens.Remove(tween);
                    if (tween.onComplete != null)
                        tween.onComplete();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTweenComponent.Add(target, duration, () => from = target.position, t => target.position = from + (endValue - from) * t);
        }

        /// <summary>Stops the target's tweens without completing them.</summary>
        public static int DOKill(this Component target)
        {
            return DOTweenComponent.Kill(target);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = endValue;
            return DOTweenComponent.Add(target, duration, () => from = target.color, t => target.color = Lerp(from, endValue, t));
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            Color from = target.color;
            return DOTweenComponent.Add(target, duration, () => from = target.color, t =>
            {
                Color end = from;
                end.a = endValue;
                target.color = Lerp(from, end, t);
            });
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }
}
