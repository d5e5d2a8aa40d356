// Stands in for DOTween's DOTween class: makes tweens and runs them each frame from a hidden object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent updater;

        // DOTween's settings: whether new tweens run on unscaled time.
        public static bool defaultTimeScaleIndependent;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Float(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static void Kill(object targetOrId)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.nested && Equals(t.target, targetOrId)) t.Kill();
            }
        }

        // Tweens play on their own from the frame after they are made (DOTween's default autoplay).
        internal static void Add(Tween t)
        {
            if (updater == null)
            {
                // None yet, or destroyed by a reset: the tweens of before are gone with it.
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Update()
        {
            for (int i = 0; i < tweens.Count; i++)
            {
                Tween t = tweens[i];
                if (t.killed || t.nested) continue;
                if (t.target is Object o && o == null)
                {
                    t.killed = true;
                    continue;
                }
                float dt = t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
                if (t.delay > 0)
                {
                    t.delay -= dt;
                    if (t.delay > 0) continue;
                    dt = -t.delay;
                    t.delay = 0;
                }
                if (t.MoveTo(t.elapsed + dt)) t.killed = true;
            }
            tweens.RemoveAll(t => t.killed || t.nested);
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }
}
