// Stand-in for DOTween (DG.Tweening): tweens and sequences run over time in the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub has only three eases; its default, OutQuad, is the same as DOTween's.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad }

    public class Tween
    {
        internal float duration, elapsed;
        internal bool finished, killed, unscaled;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        internal Tween() { }

        // Runs dt more seconds; returns the time left over once finished, or -1 while running.
        // The tween's own onComplete is left to the caller.
        internal virtual float Advance(float dt, bool callbacks)
        {
            elapsed += dt;
            if (elapsed < duration) return -1f;
            finished = true;
            return elapsed - duration;
        }
    }

    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly Action _begin;
        private readonly Action<float> _apply;
        private bool _started;

        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            _target = target;
            this.duration = duration;
            _begin = begin;
            _apply = apply;
        }

        internal override float Advance(float dt, bool callbacks)
        {
            if (_target == null)
            {
                killed = true;
                return dt;
            }
            if (!_started)
            {
                _started = true;
                _begin();
            }
            float left = base.Advance(dt, callbacks);
            float t = finished ? 1f : elapsed / duration;
            _apply(ease == Ease.InQuad ? t * t : ease == Ease.OutQuad ? t * (2f - t) : t);
            return left;
        }
    }

    public class Sequence : Tween
    {
        private readonly List<Tween> _items = new List<Tween>();
        private int _index;

        internal Sequence() { }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            _items.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            _items.Add(new Tween { onComplete = callback });
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            _items.Insert(0, new Tween { duration = interval });
            return this;
        }

        internal override float Advance(float dt, bool callbacks)
        {
            for (; _index < _items.Count; _index++)
            {
                Tween item = _items[_index];
                if (item.killed) continue;
                dt = item.Advance(dt, callbacks);
                if (dt < 0f) return -1f;
                if (callbacks && !item.killed && item.onComplete != null) item.onComplete();
            }
            finished = true;
            return dt;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenUpdater _updater;

        static DOTween()
        {
            Engine.OnReset += () =>
            {
                _tweens.Clear();
                _updater = null;
            };
        }

        /// <summary>
        /// In this stub Init takes no arguments and returns nothing, unlike DOTween's, which takes
        /// optional recycling, safe-mode and log settings and returns an init object.
        /// </summary>
        public static void Init()
        {
            EnsureUpdater();
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static int TotalPlayingTweens()
        {
            return _tweens.Count(t => t.IsPlaying());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureUpdater();
            _tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            _tweens.Remove(t);
        }

        internal static void Update()
        {
            foreach (Tween t in _tweens.ToArray())
            {
                if (!t.IsPlaying()) continue;
                float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.Advance(dt, true) >= 0f && !t.killed && t.onComplete != null) t.onComplete();
            }
            _tweens.RemoveAll(t => !t.IsPlaying());
        }

        private static void EnsureUpdater()
        {
            if (_updater != null) return;
            var go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _updater = go.AddComponent<DOTweenUpdater>();
        }
    }

    internal class DOTweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Update();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t)
        {
            return t != null && !t.killed && !t.finished;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null) return;
            if (complete) t.Complete();
            t.killed = true;
        }

        // Jumps to the end; withCallbacks also fires the callbacks inside a sequence.
        public static void Complete(this Tween t, bool withCallbacks = false)
        {
            if (!t.IsPlaying()) return;
            if (t.Advance(float.PositiveInfinity, withCallbacks) >= 0f && !t.killed && t.onComplete != null) t.onComplete();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.localPosition,
                e => target.localPosition = e == 1f ? endValue : start + (endValue - start) * e);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.eulerAngles,
                e => target.eulerAngles = e == 1f ? endValue
                    : new Vector3(LerpAngle(start.x, endValue.x, e), LerpAngle(start.y, endValue.y, e), LerpAngle(start.z, endValue.z, e)));
        }

        // Oscillates around the start with a shrinking swing and ends exactly on it.
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration)
        {
            Vector3 start = Vector3.zero;
            return To(target, duration, () => start = target.localPosition,
                e => target.localPosition = e == 1f ? start : start + punch * ((1f - e) * Mathf.Sin(e * Mathf.PI * 10f)));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = Vector2.zero;
            return To(target, duration, () => start = target.anchoredPosition,
                e => target.anchoredPosition = e == 1f ? endValue : start + (endValue - start) * e);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float start = 0f;
            return To(target, duration, () => start = target.anchoredPosition.x,
                e => target.anchoredPosition = new Vector2(Lerp(start, endValue, e), target.anchoredPosition.y));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = 0f;
            return To(target, duration, () => start = target.alpha, e => target.alpha = Lerp(start, endValue, e));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            float start = 0f;
            return To(target, duration, () => start = target.color.a, e =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, Lerp(start, endValue, e));
            });
        }

        private static Tweener To(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            return DOTween.Add(new Tweener(target, duration, begin, apply));
        }

        private static float Lerp(float a, float b, float e)
        {
            return e == 1f ? b : a + (b - a) * e;
        }

        private static float LerpAngle(float a, float b, float e)
        {
            float delta = ((b - a) % 360f + 540f) % 360f - 180f;
            return a + delta * e;
        }
    }
}
