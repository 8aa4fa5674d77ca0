// Stands in for DOTween's ShortcutExtensions46: fading UI images and texts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only Image and Text can fade here, while DOTween also fades CanvasGroup and other UI types.
    /// </summary>
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Fade(target, endValue, duration);
        }

        static Tweener Fade(Graphic target, float endValue, float duration)
        {
            return Tweener.Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }
    }
}
