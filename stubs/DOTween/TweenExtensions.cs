// Stands in for DOTween's TweenExtensions: IsPlaying and Kill.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t)
        {
            return !t.killed && !t.complete;
        }

        // Kill(true) first completes the tween: its end value and OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && t.IsPlaying()) t.Complete();
            t.killed = true;
        }
    }
}
