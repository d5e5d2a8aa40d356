// Stands in for DOTween's settings, control and shortcut (DO...) extension methods.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // Overshoot and period shape only eases the files don't use.
        public static T SetEase<T>(this T t, Ease ease, float overshootOrAmplitude, float period) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// There is no LoopType here, so every loop restarts from the start value, as DOTween's
        /// default Restart does; Yoyo and Incremental are not available.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            t.speedBased = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Play does nothing in this stub, since tweens here are never paused; in DOTween it starts
        /// or resumes a paused tween.
        /// </summary>
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete) t.Complete();
            t.killed = true;
        }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            return new TweenerCore<float>(target, get, set, end, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => Mathf.Abs(b - a));
        }

        static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(target, get, set, end, duration, (a, b, t) =>
            {
                Vector3 v = a + (b - a) * t;
                return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
            }, (a, b) => (b - a).magnitude);
        }

        static Tweener Rotation(Transform target, Quaternion end, float duration)
        {
            return new TweenerCore<Quaternion>(target, () => target.rotation, q => target.rotation = q, end, duration,
                Quaternion.Slerp, Quaternion.Angle);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return Float(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new TweenerCore<Color>(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => a + (b - a) * t, (a, b) => 0);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return Float(target, () => target.verticalNormalizedPosition, y => target.verticalNormalizedPosition = y, endValue, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, p => target.position = p, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vector(target, () => target.localPosition, p => target.localPosition = p, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, s => target.localScale = s, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotation(target, Quaternion.Euler(endValue), duration);
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Rotation(target, endValue, duration);
        }
    }
}
