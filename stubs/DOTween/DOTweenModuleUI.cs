// Replacement for DOTween's UI module (DG.Tweening): the Image tweens src calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            // Changes linearly, unlike DOTween, whose default ease is OutQuad.
            return new Tweener(target, duration, () =>
            {
                float start = target.color.a;
                return p => { Color c = target.color; c.a = Mathf.Lerp(start, endValue, p); target.color = c; };
            });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color start = target.color;
                return p => target.color = Color.Lerp(start, endValue, p);
            });
        }
    }
}
