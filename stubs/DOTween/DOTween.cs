// Stands in for DOTween's DOTween class: holds the running tweens and ticks them on the engine stand-in's frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Engine.onFrame += Update;
            Engine.onReset += () =>
            {
                foreach (Tween t in tweens)
                {
                    t.killed = true;
                }
                tweens.Clear();
            };
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                int a = getter();
                return p => setter((int)System.MathF.Round(a + (endValue - a) * p));
            });
        }

        /// <summary>
        /// Returns nothing and matches only by target, while DOTween's Kill also matches ids and
        /// returns how many tweens it killed.
        /// </summary>
        public static void Kill(object target)
        {
            foreach (Tween t in tweens)
            {
                if (t.target == target)
                {
                    t.Kill();
                }
            }
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.killed && !t.complete)
                {
                    t.Step(Time.deltaTime);
                }
            }
            tweens.RemoveAll(t => t.killed || t.complete);
        }
    }
}
