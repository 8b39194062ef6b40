// Stand-in for DOTween (namespace DG.Tweening): a small tween engine driven by Engine.FrameUpdate,
// with only the tweens, sequences and settings that the game's scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>OutQuad is the default ease of a tweener; a sequence runs linearly until SetEase.</summary>
    public enum Ease { OutQuad, OutExpo, OutBack }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Time, loops and state shared by tweeners and sequences. Time runs in "iterations" of
    /// Duration seconds; Goto places the tween at a raw position within one iteration.
    /// </summary>
    public abstract class Tween
    {
        internal float Duration;
        internal Ease? Ease;
        internal int Loops = 1;
        internal LoopType LoopType = LoopType.Restart;
        internal bool AutoKill = true;
        internal TweenCallback OnCompleteCallback;

        internal bool Playing, Complete, Killed, InSequence, Listed;
        int iteration;
        float localTime;

        internal abstract bool TargetAlive();
        internal abstract void Goto(float position);

        public void Play()
        {
            if (Killed || Complete || InSequence) return;
            Playing = true;
            TweenManager.Add(this);
        }

        /// <summary>Stops where it is; Play goes on from there.</summary>
        public void Pause()
        {
            Playing = false;
        }

        public bool IsComplete()
        {
            return Complete;
        }

        /// <summary>Puts the targets back to the values the tween started from, then plays it.</summary>
        public void Restart(bool includeDelay = true)
        {
            if (Killed || InSequence) return;
            if (!TargetAlive()) { Kill(); return; }
            Goto(0);
            iteration = 0;
            localTime = 0;
            Complete = false;
            Playing = true;
            TweenManager.Add(this);
        }

        internal void Kill()
        {
            Killed = true;
            Playing = false;
        }

        internal void Update(float deltaTime)
        {
            if (!TargetAlive()) { Kill(); return; }
            if (Duration <= 0) { Goto(0); Finish(); return; }

            float t = localTime + deltaTime;
            while (t >= Duration)
            {
                Goto(IterationPosition(Duration));
                if (Loops >= 0 && iteration + 1 >= Math.Max(Loops, 1))
                {
                    localTime = Duration;
                    Finish();
                    return;
                }
                t -= Duration;
                iteration++;
                if (LoopType == LoopType.Restart) Goto(0);
            }
            localTime = t;
            Goto(IterationPosition(t));
        }

        // Odd iterations of a yoyo run backward.
        float IterationPosition(float t)
        {
            return LoopType == LoopType.Yoyo && iteration % 2 == 1 ? Duration - t : t;
        }

        void Finish()
        {
            Complete = true;
            Playing = false;
            if (AutoKill) Killed = true;
            OnCompleteCallback?.Invoke();
        }

        /// <summary>Eased fraction for a fraction f of 0..1; no ease means linear.</summary>
        internal static float Evaluate(Ease? ease, float f)
        {
            switch (ease)
            {
                case null: return f;
                case DG.Tweening.Ease.OutExpo: return f >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * f);
                case DG.Tweening.Ease.OutBack:
                    const float c1 = 1.70158f;
                    float g = f - 1;
                    return 1 + (c1 + 1) * g * g * g + c1 * g * g;
                default: return 1 - (1 - f) * (1 - f);
            }
        }
    }

    /// <summary>
    /// Moves one value of a target. The start value is read when the tweener first runs; at the
    /// end the value is set exactly to the target.
    /// </summary>
    public sealed class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;
        Action<float> set;

        /// <param name="begin">Reads the start value and returns the setter for an eased fraction.</param>
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.begin = begin;
            Duration = duration;
            Ease = DG.Tweening.Ease.OutQuad;
            Playing = true;
            TweenManager.Add(this);
        }

        internal override bool TargetAlive()
        {
            return target != null;
        }

        internal override void Goto(float position)
        {
            if (set == null) set = begin();
            float f = Duration > 0 ? Mathf.Clamp01(position / Duration) : 1;
            set(Evaluate(Ease, f));
        }
    }

    /// <summary>Tweeners placed on a timeline; it waits for Play or Restart.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float start, Tweener tweener)> items = new List<(float, Tweener)>();
        float lastStart;
        float position;

        internal Sequence() { }

        /// <summary>Adds the tweener after everything already in the sequence.</summary>
        public Sequence Append(Tweener tweener)
        {
            lastStart = Duration;
            return Insert(lastStart, tweener);
        }

        /// <summary>Adds the tweener alongside the last appended one.</summary>
        public Sequence Join(Tweener tweener)
        {
            return Insert(lastStart, tweener);
        }

        Sequence Insert(float start, Tweener tweener)
        {
            tweener.InSequence = true;
            tweener.Playing = false;
            items.Add((start, tweener));
            Duration = Math.Max(Duration, start + tweener.Duration);
            return this;
        }

        internal override bool TargetAlive()
        {
            foreach (var item in items)
                if (!item.tweener.TargetAlive()) return false;
            return true;
        }

        /// <summary>
        /// Runs the tweeners whose time span is crossed between the last position and the new one,
        /// in timeline order going forward and in reverse order going back, so later tweeners take
        /// their start value from where the earlier ones ended.
        /// </summary>
        internal override void Goto(float raw)
        {
            float to = Duration > 0 ? Evaluate(Ease, raw / Duration) * Duration : 0;
            if (to >= position)
            {
                foreach (var (start, tweener) in items)
                    if (start <= to && start + tweener.Duration > position) Run(start, tweener, to);
            }
            else
            {
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    var (start, tweener) = items[i];
                    if (start < position && start + tweener.Duration >= to) Run(start, tweener, to);
                }
            }
            position = to;
        }

        static void Run(float start, Tweener tweener, float to)
        {
            tweener.Goto(Math.Clamp(to - start, 0, tweener.Duration));
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }

    /// <summary>Settings that return the tween they are called on, so calls can be chained.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.Ease = ease;
            return tween;
        }

        /// <summary>loops is the number of runs; -1 runs for ever.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.Loops = loops;
            tween.LoopType = loopType;
            return tween;
        }

        /// <summary>false keeps the finished tween so that it can be restarted.</summary>
        public static T SetAutoKill<T>(this T tween, bool autoKill) where T : Tween
        {
            tween.AutoKill = autoKill;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.OnCompleteCallback = action;
            return tween;
        }
    }

    /// <summary>Tweens of Transform and SpriteRenderer values; each starts by itself at the next frame.</summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration)
        {
            return new Tweener(transform, duration, () =>
            {
                Vector3 from = transform.position;
                return e => transform.position = Lerp(from, endValue, e);
            });
        }

        public static Tweener DOMoveY(this Transform transform, float endValue, float duration)
        {
            return new Tweener(transform, duration, () =>
            {
                float from = transform.position.y;
                return e =>
                {
                    Vector3 p = transform.position;
                    transform.position = new Vector3(p.x, Lerp(from, endValue, e), p.z);
                };
            });
        }

        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            return new Tweener(transform, duration, () =>
            {
                Vector3 from = transform.localScale;
                return e => transform.localScale = Lerp(from, endValue, e);
            });
        }

        public static Tweener DOScaleX(this Transform transform, float endValue, float duration)
        {
            return new Tweener(transform, duration, () =>
            {
                float from = transform.localScale.x;
                return e =>
                {
                    Vector3 s = transform.localScale;
                    transform.localScale = new Vector3(Lerp(from, endValue, e), s.y, s.z);
                };
            });
        }

        /// <summary>Each angle turns the shortest way to its target.</summary>
        public static Tweener DORotate(this Transform transform, Vector3 endValue, float duration)
        {
            return new Tweener(transform, duration, () =>
            {
                Vector3 from = transform.rotation.eulerAngles;
                Vector3 delta = new Vector3(Mathf.DeltaAngle(from.x, endValue.x),
                    Mathf.DeltaAngle(from.y, endValue.y), Mathf.DeltaAngle(from.z, endValue.z));
                return e => transform.rotation = e == 1
                    ? Quaternion.Euler(endValue)
                    : Quaternion.Euler(from.x + delta.x * e, from.y + delta.y * e, from.z + delta.z * e);
            });
        }

        public static Tweener DOFade(this SpriteRenderer renderer, float endValue, float duration)
        {
            return new Tweener(renderer, duration, () =>
            {
                float from = renderer.color.a;
                return e =>
                {
                    Color c = renderer.color;
                    renderer.color = new Color(c.r, c.g, c.b, Lerp(from, endValue, e));
                };
            });
        }

        // Unclamped, for eases that overshoot; a fraction of 1 gives exactly the end value.
        static float Lerp(float from, float to, float e)
        {
            return e == 1 ? to : from + (to - from) * e;
        }

        static Vector3 Lerp(Vector3 from, Vector3 to, float e)
        {
            return new Vector3(Lerp(from.x, to.x, e), Lerp(from.y, to.y, e), Lerp(from.z, to.z, e));
        }
    }

    /// <summary>Updates the playing tweens once a frame and drops them all when the scene unloads.</summary>
    static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();

        static TweenManager()
        {
            Engine.FrameUpdate += Update;
            Engine.SceneUnloaded += () =>
            {
                foreach (var tween in active)
                {
                    tween.Kill();
                    tween.Listed = false;
                }
                active.Clear();
            };
        }

        internal static void Add(Tween tween)
        {
            if (tween.Listed) return;
            tween.Listed = true;
            active.Add(tween);
        }

        // Tweens added during the pass (by OnComplete callbacks) wait for the next frame.
        static void Update()
        {
            foreach (var tween in active.ToArray())
                if (tween.Playing && !tween.Killed && !tween.InSequence) tween.Update(Time.deltaTime);

            active.RemoveAll(tween =>
            {
                bool drop = !tween.Playing || tween.Killed || tween.InSequence;
                if (drop) tween.Listed = false;
                return drop;
            });
        }
    }
}
