// Stands in for DOTween's Tweener: moves one value from its start (read when it starts) to its end.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only linear and out-quad easing exist here, with out-quad computed as p*(2-p) on the clamped
    /// fraction, while DOTween's Tweener offers many more eases.
    /// </summary>
    public class Tweener : Tween
    {
        float duration, time;
        // Reads the start value and gives the setter of the eased fraction 0..1.
        Func<Action<float>> begin;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal static Tweener Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float a = get();
                return p => set(a + (end - a) * p);
            });
        }

        internal static Tweener Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Func<Vector3, Vector3> end, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 a = get(), b = end(a);
                return p => set(new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p));
            });
        }

        internal override void Begin()
        {
            apply = begin?.Invoke();
        }

        internal override float Run(float dt)
        {
            time += dt;
            float p = time >= duration ? 1 : time / duration;
            apply?.Invoke(ease == Ease.Linear ? p : p * (2 - p));
            return time >= duration ? time - duration : -1;
        }

        internal override void Rewind()
        {
            time = 0;
        }

        internal override void End()
        {
            time = duration;
            apply?.Invoke(1);
        }
    }
}
