// Stand-in for DOTween's shortcut extensions (DG.Tweening, Demigiant): the DO* calls the game makes
// on Transform, Image and Material, each a Tweener that reads its start value when it starts.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's own DOMove, DOLocalMoveX, DOLocalMoveY and DOBlendableMoveBy take a last
        /// optional snapping flag that rounds values to whole numbers; these have no such parameter
        /// and never snap.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 a = t.position; return p => t.position = Vector3.Lerp(a, endValue, p); });

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                float a = t.localPosition.x;
                return p => { Vector3 v = t.localPosition; v.x = Mathf.Lerp(a, endValue, p); t.localPosition = v; };
            });

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                float a = t.localPosition.y;
                return p => { Vector3 v = t.localPosition; v.y = Mathf.Lerp(a, endValue, p); t.localPosition = v; };
            });

        public static Tweener DOBlendableMoveBy(this Transform t, Vector3 byValue, float duration) =>
            new Tweener(t, duration, () =>
            {
                float done = 0;
                return p => { t.position += byValue * (p - done); done = p; };
            });

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            new Tweener(t, duration, () => { Vector3 a = t.localScale; return p => t.localScale = Vector3.Lerp(a, endValue, p); });

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        public static Tweener DOFade(this Material target, float endValue, float duration) =>
            Fade(target, () => target.color, c => target.color = c, endValue, duration);

        internal static Tweener Fade(UnityEngine.Object target, Func<Color> get, Action<Color> set, float endValue, float duration) =>
            new Tweener(target, duration, () =>
            {
                float a = get().a;
                return p => { Color c = get(); c.a = Mathf.Lerp(a, endValue, p); set(c); };
            });
    }
}
