// Stand-in for DOTween (DG.Tweening): delayed calls, sequences and the colour, scale and fade tweens the
// game uses. Tweens run over frames, driven by a hidden kept object as DOTween's own are; each takes its
// start value when it starts playing, and calls OnComplete at its end.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal float duration, elapsed;
        internal bool ignoreTimeScale, started, complete;
        internal UnityEngine.Object target;
        internal Func<Action<float>> begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal virtual float Duration { get { return duration; } }

        /// <summary>Moves the tween to time t; true once it has reached its end.</summary>
        internal virtual bool Goto(float t)
        {
            if (!started)
            {
                started = true;
                if (begin != null)
                    apply = begin();
            }
            elapsed = Math.Min(t, Duration);
            // Progress runs linearly here, with no easing, unlike DOTween, whose default ease is
            // OutQuad.
            if (apply != null)
                apply(Duration <= 0 ? 1 : elapsed / Duration);
            if (elapsed >= Duration && !complete)
            {
                complete = true;
                if (onComplete != null)
                    onComplete();
            }
            return complete;
        }
    }

    public sealed class Sequence : Tween
    {
        List<Tween> items = new List<Tween>();
        List<float> offsets = new List<float>();
        float total;

        internal override float Duration { get { return total; } }

        public Sequence Append(Tween t)
        {
            DOTween.playing.Remove(t);
            items.Add(t);
            offsets.Add(total);
            total += t.Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            total += interval;
            return this;
        }

        public void PlayForward()
        {
            DOTween.Play(this);
        }

        internal override bool Goto(float t)
        {
            for (int i = 0; i < items.Count; i++)
                if (t >= offsets[i] && !items[i].complete)
                    items[i].Goto(t - offsets[i]);
            return base.Goto(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// OnComplete is the only setting offered here; DOTween also has SetEase, SetDelay,
        /// SetLoops and the like.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> playing = new List<Tween>();
        static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Play(s);
            return s;
        }

        internal static T Play<T>(T t) where T : Tween
        {
            if (!runner)
            {
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
                playing.Clear();
            }
            if (!playing.Contains(t) && !t.complete)
                playing.Add(t);
            return t;
        }

        internal static void Update()
        {
            foreach (Tween t in playing.ToArray())
            {
                if (!playing.Contains(t))
                    continue;
                if (!ReferenceEquals(t.target, null) && !t.target)
                {
                    playing.Remove(t);
                    continue;
                }
                if (t.Goto(t.elapsed + (t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)))
                    playing.Remove(t);
            }
        }

        internal static Tween To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return Play(new Tween { target = target, duration = duration, begin = begin });
        }
    }

    /// <summary>The hidden kept object that runs the tweens each frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Play(new Tween { duration = delay, ignoreTimeScale = ignoreTimeScale, onComplete = callback });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color from = target.color;
                return p => target.color = Color.Lerp(from, endValue, p);
            });
        }

        public static Tween DOFade(this Text target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Color from = target.color, to = from;
                to.a = endValue;
                return p => target.color = Color.Lerp(from, to, p);
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Vector3.Lerp(from, endValue, p);
            });
        }
    }
}
