/*
 * Reward box that picks a random reward from the current map at Start and plays its death
 * animation when a Player-tagged collider touches it while alive; DeadAction then records the
 * first child's position and spawns the reward there.
 */
using UnityEngine;

public class SingleRewardBox : NPCBase
{
    Transform point_01;



    PlayerBase pro;
    


    // Use this for initialization
    void Start()
    {
        ani = gameObject.GetComponent<Animator>();

        point_01 = transform.GetChild(0);

        Reward = GameManager.current_map.reward[Random.Range(0, GameManager.current_map.reward.Count)];
    }

    


    /// <summary>
    /// Šäöó¡¤Ã¨Ò»
    /// </summary>
    public override void Dead()
    {
        ani.SetBool("isAlive", false);
        IsAlive = false; 
    }


    

    public void DeadAction(string name)
    {
        GetComponent<SpriteRenderer>().sortingOrder = 1;

        pos.Add(point_01.position);

        if (Reward != null)
        {
            RewardLoad(Reward, point_01.position);
        }
    }


    /// <summary>
    /// 交互
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    void OnTriggerEnter2D(Collider2D c)
    {
        // Contacts after death are ignored.
        if (!IsAlive) return;

        if (!c.transform.CompareTag("Player"))
            return;

        Dead();
        
    }


}
