// Stand-in for DOTween (DG.Tweening): tweens advanced every frame by a kept runner object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart }
    public enum Ease { Linear }

    public class Tween
    {
        public float duration;
        public bool ignoreTimeScale;
        public int loops = 1;
        public TweenCallback onComplete;
        float elapsed;
        int loopsDone;

        // Advances by dt; true when the tween has finished.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            while (elapsed >= duration)
            {
                Goto(duration);
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops) return true;
                elapsed -= duration;
            }
            Goto(elapsed);
            return false;
        }

        // Shows the state at time t (0..duration) of one loop.
        internal virtual void Goto(float t) { }
    }

    public class Tweener : Tween
    {
        internal Func<Color> get;
        internal Action<Color> set;
        internal Color to;
        Color from;
        bool begun;

        internal override void Goto(float t)
        {
            if (!begun) { from = get(); begun = true; }
            set(Color.Lerp(from, to, duration > 0 ? t / duration : 1));
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> steps = new List<Tween>();

        public Sequence Append(Tween t)
        {
            TweenRunner.tweens.Remove(t);
            steps.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Goto(float t)
        {
            foreach (Tween s in steps)
            {
                s.Goto(Mathf.Min(t, s.duration));
                t -= s.duration;
                if (t <= 0) break;
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return TweenRunner.Play(new Sequence()); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return TweenRunner.Play(new Tween { duration = delay, onComplete = callback, ignoreTimeScale = ignoreTimeScale });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return TweenRunner.Play(new Tweener { get = () => target.color, set = c => target.color = c, to = endValue, duration = duration });
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return TweenRunner.Play(new Tweener { get = () => target.color, set = c => target.color = c, to = endValue, duration = duration });
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The loop type is ignored, so every loop restarts from the start. DOTween's LoopType also
        /// has Yoyo and Incremental.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; return t; }
        /// <summary>
        /// The ease is ignored, so every tween here runs linearly. In DOTween the ease shapes the
        /// curve, and tweens default to OutQuad.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        /// <summary>
        /// The id is dropped here, unlike DOTween, which stores it so that tweens can later be
        /// found or killed by that id.
        /// </summary>
        public static T SetId<T>(this T t, object id) where T : Tween { return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    // The kept object whose Update advances every playing tween.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static T Play<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (tweens.Contains(t) && t.Advance(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime))
                {
                    tweens.Remove(t);
                    // As in DOTween's safe mode, a failing callback is logged and the other tweens go on.
                    try { t.onComplete?.Invoke(); }
                    catch (Exception e) { Debug.LogError("Tween callback: " + e); }
                }
        }
    }
}
