// Stand-in for DOTween (DG.Tweening; not its maker's code): a small working replacement with only
// the members the game's scripts call. Tweens move their transform over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutQuad, Linear }

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Ease ease;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        internal bool paused, killed;

        public void Kill() => killed = true;
        public void Pause() => paused = true;
        public void Play() => paused = false;
    }

    public class Tweener : Tween { }

    /// <summary>Nothing is appended to a sequence here, so it has nothing to play.</summary>
    public class Sequence : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        public static Sequence Sequence() => new Sequence();

        internal static Tweener To(Transform target, float duration, Func<Vector3> from, Action<Vector3> set, Vector3 to)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(runner);
                runner.AddComponent<Runner>();
            }
            Vector3? start = null;
            var tween = new Tweener { target = target, duration = duration };
            tween.apply = p =>
            {
                start ??= from();
                set(start.Value + (to - start.Value) * p);
            };
            tweens.Add(tween);
            return tween;
        }

        class Runner : MonoBehaviour
        {
            /// <summary>A tween whose target's scene is gone is dropped; OnComplete runs once.</summary>
            void Update()
            {
                foreach (var t in tweens.ToArray())
                {
                    if (t.killed || t.target.gameObject.destroyed)
                    {
                        tweens.Remove(t);
                        continue;
                    }
                    if (t.paused) continue;
                    t.elapsed += Time.deltaTime;
                    float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                    t.apply(t.ease == Ease.Linear ? p : p * (2 - p));
                    if (p < 1) continue;
                    tweens.Remove(t);
                    t.killed = true;
                    try
                    {
                        t.onComplete?.Invoke();
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogException(e);
                    }
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To(target, duration, () => target.position, v => target.position = v, endValue);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.To(target, duration, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
