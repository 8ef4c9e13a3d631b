// Stand-in for DOTweenAnimation (DOTween Pro, DG.Tweening): a component that plays the one tween
// its view describes (move, scale, fade or colour of its SpriteRenderer), on enable when autoPlay,
// and replays it on DORestart; onComplete is raised at the end.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { Move, Scale, Fade, Color }

        public AnimationType animationType;
        public Vector3 endValueV3;
        public float endValueFloat;
        public Color endValueColor = Color.white;
        public float duration = 1, delay;
        public int loops = 1;
        public LoopType loopType;
        public bool autoPlay = true;
        public UnityEvent onComplete = new UnityEvent();
        [NonSerialized] Tween tween;

        void OnEnable()
        {
            if (autoPlay) DORestart(false);
        }

        // fromHere: read the start value again from the target's current state.
        public void DORestart(bool fromHere)
        {
            if (tween != null && !fromHere) { tween.Restart(); return; }
            if (tween != null) tween.killed = true;
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            Tweener t;
            switch (animationType)
            {
                case AnimationType.Move: t = transform.DOMove(endValueV3, duration); break;
                case AnimationType.Scale: t = transform.DOScale(endValueV3, duration); break;
                case AnimationType.Fade: t = ShortcutExtensions.Fade(sr, () => sr.color, c => sr.color = c, endValueFloat, duration); break;
                default: t = ShortcutExtensions.ToColor(sr, () => sr.color, c => sr.color = c, endValueColor, duration); break;
            }
            t.delay = delay;
            tween = t.SetLoops(loops, loopType).SetAutoKill(false).OnComplete(() => onComplete.Invoke());
        }
    }
}
