// Stand-in for DOTween (DG.Tweening): shortcut tweens on components; each is killed once its component is destroyed.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut wraps DOTween.To over one property and tags the tween with its component for
    /// DOKill; values move linearly, whereas DOTween's default ease is OutQuad.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.color.a, x => { Color c = target.color; c.a = x; target.color = c; }, endValue, duration));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale.y, x => { Vector3 s = target.localScale; s.y = x; target.localScale = s; }, endValue, duration));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localPosition.y, x => { Vector3 p = target.localPosition; p.y = x; target.localPosition = p; }, endValue, duration));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.position, x => target.position = x, endValue, duration));
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return On(target, DOTween.To(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration));
        }

        // Kills the live tweens made on target, without completing them; answers how many.
        public static int DOKill(this Component target)
        {
            int n = 0;
            foreach (Tween t in DOTween.tweens)
                if (t.target == (object)target && t.IsActive()) { t.killed = true; n++; }
            return n;
        }

        static Tweener On(Object target, Tweener t)
        {
            t.target = target;
            return t;
        }
    }
}
