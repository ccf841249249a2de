// Replacement for DOTween (DG.Tweening): the Transform and Component shortcuts src calls.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            // Moves linearly here, while DOTween eases with OutQuad by default.
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.position;
                return p => target.position = Vector3.Lerp(start, endValue, p);
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.localPosition.y;
                return p => { Vector3 v = target.localPosition; v.y = Mathf.Lerp(start, endValue, p); target.localPosition = v; };
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = target.localScale;
                return p => target.localScale = Vector3.Lerp(start, Vector3.one * endValue, p);
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float start = target.localScale.y;
                return p => { Vector3 v = target.localScale; v.y = Mathf.Lerp(start, endValue, p); target.localScale = v; };
            });
        }

        // LocalAxisAdd (the only mode src uses): turns by endValue (Euler degrees, may exceed 360) about the local axes.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            // The mode argument is never read, so every call turns relative to the start rotation,
            // as DOTween's LocalAxisAdd does.
            return new Tweener(target, duration, () =>
            {
                Quaternion start = target.localRotation;
                return p => target.localRotation = start * Quaternion.Euler(endValue * p);
            });
        }

        // Stops every tween whose target is this component; returns how many.
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }
    }
}
