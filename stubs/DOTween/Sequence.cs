// Stands in for DOTween's Sequence: runs its parts one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Parts here can only play back to back, through Append, AppendInterval and AppendCallback.
    /// DOTween's Sequence also offers Join, Insert and Prepend for overlapping parts.
    /// </summary>
    public sealed class Sequence : Tween
    {
        List<Tween> parts = new List<Tween>();
        int current;

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            parts.Add(t);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            return Append(new Tweener(null, interval, null));
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Append(new Tweener(null, 0, null) { onComplete = callback });
        }

        internal override float Run(float dt)
        {
            for (; current < parts.Count; current++)
            {
                dt = parts[current].Step(dt);
                if (parts[current].killed) killed = true;
                if (dt < 0) return -1;
            }
            return dt;
        }

        internal override void Rewind()
        {
            current = 0;
            foreach (Tween t in parts)
            {
                t.Reset();
            }
        }

        internal override void End()
        {
            for (; current < parts.Count; current++)
            {
                if (!parts[current].complete) parts[current].Complete();
            }
        }
    }
}
