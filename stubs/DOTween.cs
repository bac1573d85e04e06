// Stand-in for DOTween (namespace DG.Tweening), which is not here. Tweens of Vector3 values run
// frame by frame on the engine stand-in's game time, linear, from the value at their start to the
// end value (added to the start when relative), with loops, Yoyo and sequences.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { ErrorsOnly }

    public enum LoopType { Yoyo }

    public enum Ease { Linear }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;

        internal float duration;

        internal int loops = 1;

        internal bool yoyo, relative, complete;

        float elapsed;

        /// <summary>
        /// The length of all loops; endless for -1 loops.
        /// </summary>
        public float Duration() => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal void Step(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
        }

        /// <summary>
        /// Shows the tween at time t of its whole run; onComplete is called once the run ends.
        /// </summary>
        internal void Goto(float t)
        {
            float full = Duration();
            t = Math.Min(t, full);
            int loop = duration > 0 ? (int)(t / duration) : 0;
            float local = t - loop * duration;
            if (loops > 0 && loop >= loops)
            {
                loop = loops - 1;
                local = duration;
            }
            if (yoyo && loop % 2 == 1)
                local = duration - local;
            Evaluate(duration > 0 ? local / duration : 1);
            if (!complete && t >= full)
            {
                complete = true;
                onComplete?.Invoke();
            }
        }

        internal abstract void Evaluate(float fraction);
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;

        readonly Action<Vector3> setter;

        readonly Vector3 endValue;

        Vector3 from, to;

        bool begun;

        internal Tweener(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Evaluate(float fraction)
        {
            if (!begun)
            {
                begun = true;
                from = getter();
                to = relative ? from + endValue : endValue;
            }
            // Each tween moves at an even rate from start to end, whereas DOTween's own default
            // ease is OutQuad, so a tween given no SetEase speeds and slows differently under
            // DOTween.
            setter(from + (to - from) * fraction);
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();

        float lastStart, lastTime;

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Insert(lastStart, t);
        }

        public Sequence Join(Tween t) => Insert(lastStart, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.runner.tweens.Remove(t);
            items.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        /// <summary>
        /// Moves each tween whose span the sequence's time crossed since the last frame.
        /// </summary>
        internal override void Evaluate(float fraction)
        {
            float time = fraction * duration;
            float low = Math.Min(lastTime, time), high = Math.Max(lastTime, time);
            foreach ((float at, Tween tween) in items)
            {
                if (at <= high && at + tween.Duration() >= low)
                    tween.Goto(Math.Clamp(time - at, 0, tween.Duration()));
            }
            lastTime = time;
        }
    }

    class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Step(Time.deltaTime);
                if (t.complete)
                    tweens.Remove(t);
            }
        }
    }

    public static class DOTween
    {
        static TweenRunner current;

        /// <summary>
        /// The object whose Update runs the tweens, made anew for each scene.
        /// </summary>
        internal static TweenRunner runner
        {
            get
            {
                // DOTween keeps a single [DOTween] object alive across scene loads; here a new one
                // is made once Engine.Reset has dropped the old, and tweens still held by the old
                // runner are not stepped again.
                if (current == null || !Engine.objects.Contains(current.gameObject))
                    current = new GameObject("[DOTween]").AddComponent<TweenRunner>();
                return current;
            }
        }

        /// <summary>
        /// Nothing to set up: the options only tune DOTween's own pooling, checks and logging.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            Add(new Tweener(getter, setter, endValue, duration));

        public static Sequence Sequence() => Add(new Sequence());

        static T Add<T>(T t) where T : Tween
        {
            runner.tweens.Add(t);
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(() => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) =>
            DOTween.To(() => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(endValue, 0, 0), duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            DOTween.To(() => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, endValue, 0), duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            DOTween.To(() => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            DOTween.To(() => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            DOTween.To(() => t.localScale, v => t.localScale = new Vector3(t.localScale.x, v.y, t.localScale.z), new Vector3(0, endValue, 0), duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.yoyo = loopType == LoopType.Yoyo;
            return t;
        }

        /// <summary>
        /// Linear, the one ease here, is how every tween already moves.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
    }
}
