/*
 * A trap switched on and off by openDamage and closeDamage. While it is on, a Player-tagged
 * collider staying in its trigger takes 2 damage.
 */
using UnityEngine;

public class AI_Trap : MonoBehaviour
{
    //对玩家造成伤害
    private bool onOff;
    /// <summary>
    /// Time of the last hit, shared by all colliders, so the trap deals damage at most once per
    /// second.
    /// </summary>
    private float laterTime = 0;

    //开放伤害
    public void openDamage()
    {
        onOff = true;
    }

    //关闭伤害
    public void closeDamage()
    {
        onOff = false;
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (onOff)
        {
            Collider2D[] players = Physics2D.OverlapCircleAll(transform.position, 0.5f);
            if (collision.CompareTag("Player") && Time.time - laterTime > 1)
            {
                collision.GetComponent<PlayerBase>().RecvDamage(2, Vector2.zero);
                laterTime = Time.time;
            }
        }
    }
}
