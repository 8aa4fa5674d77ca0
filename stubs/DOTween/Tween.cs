// Stands in for DOTween's Tween: the delay, loops and callbacks shared by Tweener and Sequence.
namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float delay, wait;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal bool started, complete, killed;
        internal TweenCallback onStart, onUpdate, onComplete;

        internal Tween()
        {
            DOTween.tweens.Add(this);
        }

        internal virtual void Begin()
        {
        }

        // Runs the current loop on by dt; returns the time left over once the loop has ended, else -1.
        internal abstract float Run(float dt);

        internal abstract void Rewind();

        internal abstract void End();

        // Advances the tween by dt; returns the time left over once it has finished, else -1.
        internal float Step(float dt)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                killed = true;
                return -1;
            }
            if (wait > 0)
            {
                wait -= dt;
                if (wait > 0) return -1;
                dt = -wait;
                wait = 0;
            }
            Launch();
            float left = Run(dt);
            if (killed) return -1;
            onUpdate?.Invoke();
            if (left < 0) return -1;
            if (++loopsDone != loops)
            {
                Rewind();
                Run(left);
                return -1;
            }
            complete = true;
            onComplete?.Invoke();
            return left;
        }

        void Launch()
        {
            if (started) return;
            started = true;
            Begin();
            onStart?.Invoke();
        }

        internal void Complete()
        {
            Launch();
            End();
            complete = true;
            onComplete?.Invoke();
        }

        // Back to the start of a sequence's loop.
        internal void Reset()
        {
            wait = delay;
            loopsDone = 0;
            complete = false;
            Rewind();
        }
    }
}
