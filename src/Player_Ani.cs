/*
 * An animation state that fires the ani trigger on entry and hides the player's current weapon
 * until the state is left.
 */
using UnityEngine;

public class Player_Ani : FSMBase
{
    Transform trans;
    public Player_Ani(Animator ani, Transform tran) : base(ani)
    {
        trans = tran;
    }

    public override void OnEnter()
    {
        animator.SetTrigger("ani");
        trans.GetComponent<PlayerBase>().role_current_weapon.gameObject.SetActive(false);
    }

    public override void OnLeave()
    {
        trans.GetComponent<PlayerBase>().role_current_weapon.gameObject.SetActive(true);
    }

    public override void Update()
    {
    }
}
