/*
 * Run state: entering sets the animator's Speed parameter to 3, with no work on leave or update.
 */
using UnityEngine;
public class Player_Run : FSMBase
{
    public Player_Run(Animator ani) :base(ani)
    {

    }

    public override void Update()
    {
       
    }

    public override void OnEnter()
    {
        animator.SetFloat("Speed", 3);
    }

    public override void OnLeave()
    {
     
    }
}
