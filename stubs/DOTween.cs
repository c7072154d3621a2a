// Stand-in for DOTween (DG.Tweening): the tweens the game starts. Nothing is animated here: each
// tween sets its end value at once.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class Tweener { }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            target.localScale = endValue;
            return new Tweener();
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// Real DOTween returns how many tweens it paused; this stub pauses nothing and always
        /// gives 0.
        /// </summary>
        public static int DOPause(this Transform target)
        {
            return 0;
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            target.color = endValue;
            return new Tweener();
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            target.color = endValue;
            return new Tweener();
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            target.anchoredPosition = endValue;
            return new Tweener();
        }

        public static Tweener SetEase(this Tweener tweener, AnimationCurve curve)
        {
            return tweener;
        }
    }
}
