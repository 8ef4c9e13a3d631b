using UnityEngine;

/// <summary>
/// A crate (tag "Box"): bullets, blasts and lasers wear down its hp, a melee hit breaks it at once.
/// </summary>
public class Box : MonoBehaviour
{
    public int hp = 10;

    public void RecvDam(int damage)
    {
        hp -= damage;
        if (hp <= 0)
        {
            Dead();
        }
    }

    /// <summary>
    /// Untagged at once, so later hits in the same frame pass it by; gone at the end of the frame.
    /// </summary>
    public void Dead()
    {
        gameObject.tag = "Untagged";
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.box_broken_desert, true, 1f);
        Destroy(gameObject);
    }
}
