/*
 * A melee thrust: firing switches on the effect child as the damaging object. It then runs a
 * coroutine that lunges the weapon toward child 0 and back to the parent's child 1.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 长矛
/// 武器:自爆式子弹
/// 
/// 伤害 倍数
/// 
/// 生命
/// 射速
/// 耗能
/// 击退力度
/// 转速
/// 
/// 描述：附带炸弹之星buff
/// 
/// </summary>
public class Weapon_Spear : WeaponBase
{
    void Start()
    {
        // Children differ from the ranged weapons: 0 is the lunge target and 1 is the effect.
        point_01 = transform.GetChild(0);
        Weapon_FireRate = 1f;
        effect = transform.GetChild(1).gameObject;
        Weapon_Damage = 6;
        Weapon_CritRate = 15;
    }

    public override void CDFire(float crit)
    {
        StartCoroutine(GunRec(0.1f));
        effect.SetActive(true);
        effect.GetComponent<PlayerBulletBase>().Damage = Weapon_Damage;
        effect.GetComponent<PlayerBulletBase>().CritRate = crit;
    }

    private IEnumerator GunRec(float time)
    {
        float dur = 0;
        // Lerp moves from the current position with t = dur / time, so the weapon reaches the
        // target once t hits 1; with a 0.02 s fixed step that takes about five steps.
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            transform.position = Vector2.Lerp(transform.position, point_01.position, dur / time);
            yield return new WaitForFixedUpdate();//物理运算
        }
        dur = 0;
        while (dur <= time)
        {
            dur += Time.fixedDeltaTime;
            transform.position = Vector2.Lerp(transform.position, transform.parent.GetChild(1).position, dur / time);
            yield return new WaitForFixedUpdate();//物理运算
        }
        // The final assignment places the weapon exactly on the rest point after the return Lerp.
        transform.position = transform.parent.GetChild(1).position;
    }
}
