// Stand-in for DOTween's Transform shortcuts.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
