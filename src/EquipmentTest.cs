/*
 * Acts as a box that opens when the player touches it. The trigger calls Dead, which sets the
 * animator's isAlive flag to false, clears IsAlive and plays the opening sound. DeadAction and
 * BigBoxDead ignore their string argument and spawn drops at the position of the first child.
 */
using UnityEngine;

public class EquipmentTest : NPCBase
{
    private Transform point;

    private PlayerBase pro;
    
    void Start ()
    {
        ani = this.gameObject.GetComponent<Animator>();
        // GetChild(0) throws if the box has no child, so the prefab needs one as the drop point.
        point = this.transform.GetChild(0);
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.box_show, true, 1f);
    }
	

    public override void Dead()
    {
        ani.SetBool("isAlive", false);
        IsAlive = false;
        AudioSingleton<MusicMgr>.Instance.PlayEffect(MusicType.UI.box_open_desert, true, 1f);
    }

    public void DeadAction(string name)
    {
        Coin(Drop_coin, Drop_enegy, Drop_Diamonds);
        pos.Add(point.position);
        if (Reward != null)
        {
            RewardLoad(Reward, point.position);
        }
        
    }

    public void BigBoxDead(string name)
    {
        // The upper bound of the integer Random.Range is exclusive, so the index stays within the
        // list; an empty boss_reward list makes the indexing throw.
        Reward = GameManager.current_map.boss_reward[UnityEngine.Random.Range(0, GameManager.current_map.boss_reward.Count)];
        pos.Add(point.position);
        if (Reward != null)
        {
            RewardLoad(Reward, point.position);
        }

    }
    private void OnTriggerEnter2D(Collider2D c)
    {
        // IsAlive is cleared by Dead, so later contacts do not open the box again.
        if (!IsAlive)
            return;
        if (c.CompareTag("Player"))
        {
            Dead();
        }
    }

   
}
