// Stand-in for DOTweenAnimation (DOTween Pro, DG.Tweening): the component whose tweens
// MonsterBulletPar restarts. No view holds one, so it has no tween to play.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DORestart(bool fromHere) { }
    }
}
