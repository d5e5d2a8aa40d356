// Stands in for DOTween's tween types (DG.Tweening): Tween, Tweener, Sequence and their settings.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only these eases exist here, where DOTween has many more; Eased's default branch is the
    /// bounce curve, which only OutBounce reaches.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, InOutCubic, InOutCirc, OutBounce }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed, at;
        internal int loops = 1, done;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled = DOTween.defaultTimeScaleIndependent;
        internal bool speedBased, started, killed, nested;
        internal TweenCallback onComplete, onStepComplete;

        internal virtual void Startup() { }

        // Sets the values for a time inside one loop (0..duration).
        internal abstract void Apply(float loopTime);

        // Moves to time t past the delay, firing the callbacks of every loop end crossed; true when all loops are done.
        internal bool MoveTo(float t)
        {
            if (killed || (loops >= 0 && done >= loops)) return true;
            if (!started)
            {
                started = true;
                Startup();
            }
            float d = Math.Max(duration, 1e-4f);
            while (t >= (done + 1) * d)
            {
                Apply(d);
                done++;
                if (onStepComplete != null) onStepComplete();
                if (loops >= 0 && done >= loops)
                {
                    elapsed = t;
                    if (onComplete != null) onComplete();
                    return true;
                }
                if (killed) return true;
            }
            elapsed = t;
            Apply(t - done * d);
            return false;
        }

        // Kill(true): an endless tween ends with the loop it is in.
        internal void Complete()
        {
            if (loops < 0) loops = done + 1;
            MoveTo(loops * Math.Max(duration, 1e-4f));
        }

        internal void Rewind()
        {
            if (!started) return;
            done = 0;
            elapsed = 0;
            Apply(0);
        }

        internal float Eased(float t)
        {
            t = duration > 0 ? Math.Clamp(t / duration, 0f, 1f) : 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - MathF.Sqrt(1 - 4 * t * t)) / 2 : (MathF.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
                default:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
            }
        }
    }

    public abstract class Tweener : Tween { }

    internal sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T end;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, float> distance;
        T start;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
            this.distance = distance;
            DOTween.Add(this);
        }

        internal override void Startup()
        {
            start = getter();
            // Speed based: the duration given is units a second.
            if (speedBased) duration = duration > 0 ? distance(start, end) / duration : 0;
        }

        internal override void Apply(float loopTime)
        {
            setter(lerp(start, end, Eased(loopTime)));
        }
    }

    /// <summary>
    /// Only Append and Insert exist here, while DOTween's Sequence also offers Join, Prepend,
    /// AppendInterval and callback inserts.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        float last;

        internal Sequence()
        {
            DOTween.Add(this);
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        // A nested tween's delay becomes part of its place; it runs only through the sequence.
        public Sequence Insert(float atPosition, Tween t)
        {
            t.nested = true;
            t.at = atPosition + t.delay;
            t.delay = 0;
            t.speedBased = false;
            if (t.loops < 0) t.loops = 1;
            items.Add(t);
            duration = Math.Max(duration, t.at + t.duration * t.loops);
            return this;
        }

        internal override void Apply(float loopTime)
        {
            // A new loop puts the nested tweens back to their start, the first one last.
            if (loopTime < last)
                for (int i = items.Count - 1; i >= 0; i--) items[i].Rewind();
            last = loopTime;
            foreach (Tween t in items)
                if (loopTime >= t.at) t.MoveTo(loopTime - t.at);
        }
    }
}
