using UnityEngine;
using DG.Tweening;

/// <summary>
/// Recoil kick for a weapon.
/// </summary>
public class DoWeapon : MonoBehaviour
{

    float moveValue = 0.05f;

    public void DoMoveWeapon()
    {
        // DOMove targets a world position, so the kick is taken from the weapon's own position. The
        // 2-loop yoyo goes there in 0.5 s and comes back in another 0.5 s, and the tween is then
        // killed.
        Tweener tw =  transform.DOMove(transform.position + transform.right * moveValue * -1, 0.5f).SetAutoKill(true).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutCubic) ;
    }
}
