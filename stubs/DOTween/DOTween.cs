// Stand-in for DOTween (namespace DG.Tweening): tweens of positions over time, with sequences and easing, driven each frame by a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>The easing curves in use. OutQuad is what a tween gets when nothing is set.</summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    /// <summary>
    /// Something that runs over time. A new tween plays at once; it advances on the frames after it was made,
    /// by scaled time, and is done once its duration has passed.
    /// </summary>
    public abstract class Tween
    {
        internal bool isComplete;

        /// <summary>Length in seconds.</summary>
        public abstract float Duration();

        /// <summary>Moves on by deltaTime seconds; returns the seconds left over once it has completed, or a negative number while it runs.</summary>
        internal abstract float Advance(float deltaTime);
    }

    /// <summary>A tween of one value from where it stands when the tween starts to an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal Ease ease = DOTween.defaultEaseType;
    }

    /// <summary>A tween of a value of type T read and written through a getter and setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly UnityEngine.Object target_;
        private readonly Func<T> getter_;
        private readonly Action<T> setter_;
        private readonly T endValue_;
        private readonly float duration_;
        private readonly Func<T, T, float, T> lerp_;
        private T startValue_;
        private bool started_;
        private float elapsed_;

        public ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            target_ = target;
            getter_ = getter;
            setter_ = setter;
            endValue_ = endValue;
            duration_ = duration;
            lerp_ = lerp;
        }

        public override float Duration()
        {
            return duration_;
        }

        internal override float Advance(float deltaTime)
        {
            if (target_ == null)
            {
                // The target was destroyed: the tween ends where it is.
                isComplete = true;
                return 0f;
            }
            if (!started_)
            {
                started_ = true;
                startValue_ = getter_();
            }
            elapsed_ += deltaTime;
            float t = duration_ <= 0f ? 1f : Mathf.Clamp01(elapsed_ / duration_);
            setter_(lerp_(startValue_, endValue_, EaseCurves.Evaluate(ease, t)));
            if (elapsed_ < duration_)
            {
                return -1f;
            }
            isComplete = true;
            return elapsed_ - duration_;
        }
    }

    /// <summary>Tweens played one after another.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> tweens_ = new List<Tween>();
        private int current_;

        /// <summary>Adds a tween at the end of the sequence; it then plays only as part of it.</summary>
        public Sequence Append(Tween t)
        {
            DOTweenComponent.Remove(t);
            tweens_.Add(t);
            return this;
        }

        public override float Duration()
        {
            float duration = 0f;
            foreach (Tween t in tweens_)
            {
                duration += t.Duration();
            }
            return duration;
        }

        internal override float Advance(float deltaTime)
        {
            float time = deltaTime;
            while (current_ < tweens_.Count)
            {
                float left = tweens_[current_].Advance(time);
                if (left < 0f)
                {
                    return -1f;
                }
                current_++;
                time = left;
            }
            isComplete = true;
            return time;
        }
    }

    /// <summary>Entry point of the tween engine.</summary>
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;

        /// <summary>A new, empty sequence, playing.</summary>
        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            DOTweenComponent.Add(sequence);
            return sequence;
        }

        internal static Tweener To<T>(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            var tweener = new ValueTweener<T>(target, getter, setter, endValue, duration, lerp);
            DOTweenComponent.Add(tweener);
            return tweener;
        }
    }

    /// <summary>The curves: each maps the time fraction 0..1 to the value fraction.</summary>
    internal static class EaseCurves
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                default:
                    return t;
            }
        }
    }

    /// <summary>The hidden object whose Update moves every playing tween on by Time.deltaTime.</summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance_;
        private static readonly List<Tween> playing_ = new List<Tween>();

        /// <summary>A reset of the engine drops every object, so the tweens on them go too.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.AfterReset += () =>
            {
                playing_.Clear();
                instance_ = null;
            };
        }

        internal static void Add(Tween t)
        {
            if (instance_ == null)
            {
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance_ = go.AddComponent<DOTweenComponent>();
            }
            playing_.Add(t);
        }

        internal static void Remove(Tween t)
        {
            playing_.Remove(t);
        }

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            foreach (Tween t in playing_.ToArray())
            {
                if (!t.isComplete && t.Advance(deltaTime) >= 0f)
                {
                    t.isComplete = true;
                }
                if (t.isComplete)
                {
                    playing_.Remove(t);
                }
            }
        }
    }

    /// <summary>Settings chained onto a tween.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t.ease = ease;
            return t;
        }
    }

    /// <summary>Control of a tween after it was made.</summary>
    public static class TweenExtensions
    {
        /// <summary>Tweens play from the moment they are made, so this only hands the tween back.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }

    /// <summary>Tweens made straight from engine objects.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Moves the local x of the transform to endValue; y and z are left as they are each frame.</summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target,
                () => target.localPosition.x,
                x =>
                {
                    Vector3 p = target.localPosition;
                    p.x = x;
                    target.localPosition = p;
                },
                endValue, duration, Mathf.LerpUnclamped);
        }

        /// <summary>Moves the anchored position of the rect transform to endValue.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, () => target.anchoredPosition, p => target.anchoredPosition = p,
                endValue, duration, Vector2.LerpUnclamped);
        }
    }
}
