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
        // DOMove targets a world position, not an offset. The 2-loop yoyo goes there in 0.5 s and
        // comes back in another 0.5 s. SetAutoKill(false) keeps the tween alive after it
        // completes.
        Tweener tw =  transform.DOMove(transform.right * moveValue * -1, 0.5f).SetAutoKill(false).SetLoops(2, LoopType.Yoyo).SetEase(Ease.OutCubic) ;
    }
}
