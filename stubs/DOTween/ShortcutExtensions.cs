// Stands in for DOTween's ShortcutExtensions: the Transform tweens and DOKill.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Vector(target, () => target.position, v => target.position = snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v, a => endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Float(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = snapping ? MathF.Round(y) : y;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Vector(target, () => target.localPosition, v => target.localPosition = v, a => endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Tweener.Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Vector(target, () => target.localScale, v => target.localScale = v, a => endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Tweener.Float(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tweener.Vector(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), a => Turn(a, endValue, mode), duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tweener.Vector(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), a => Turn(a, endValue, mode), duration);
        }

        /// <summary>
        /// Returns nothing and takes no complete flag, unlike DOTween's DOKill, which returns the
        /// number killed.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.Kill(target);
        }

        // The end angles: Fast takes each axis the short way round, FastBeyond360 goes to the angles as given.
        static Vector3 Turn(Vector3 from, Vector3 to, RotateMode mode)
        {
            // Any mode other than FastBeyond360 is treated as Fast here, while DOTween's
            // WorldAxisAdd and LocalAxisAdd add the value to the current rotation.
            if (mode == RotateMode.FastBeyond360) return to;
            return from + new Vector3(Delta(from.x, to.x), Delta(from.y, to.y), Delta(from.z, to.z));
        }

        static float Delta(float from, float to)
        {
            float d = (to - from) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }
    }
}
