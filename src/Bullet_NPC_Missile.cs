/*
 * On any trigger contact the missile spawns a BoomEffect and plays an explosion sound. It then
 * damages everything tagged Player or Box within radius 2 of its centre and returns to the pool.
 */
using UnityEngine;
public class Bullet_NPC_Missile : NPCBulletBase
{
    private void OnTriggerEnter2D(Collider2D c)
    {
        ObjectPool.GetInstance().GetObj("BoomEffect").transform.position = transform.position;
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.Weapon.boom1002, true, 1);
        Missile();
         
        ObjectPool.GetInstance().RecycleObj(gameObject);
    }

    public void Missile ()
    {
        Collider2D[] hitCollider = Physics2D.OverlapCircleAll(transform.position, 2);
        for (int i = 0; i < hitCollider.Length; i++)
        {
            if (hitCollider[i].CompareTag("Player"))
            {
                // The player is pushed 500 away from the blast centre, twice the push the
                // direct-hit bullets give.
                hitCollider[i].GetComponent<PlayerBase>().RecvDamage(Damage, (hitCollider[i].transform.position - transform.position).normalized * 500);
            }
            else if (hitCollider[i].CompareTag("Box"))
            {
                hitCollider[i].GetComponent<Box>().RecvDam(Damage);
            }
        }
    }
}
