/*
 * Idle state: entering sets the animator's Speed parameter to 0, and leaving and updating do
 * nothing.
 */
using UnityEngine;
public class Player_Idle : FSMBase
{
    public Player_Idle(Animator ani) : base(ani)
    {
    }

    public override void OnEnter()
    {
        animator.SetFloat("Speed", 0);
    }

    public override void OnLeave()
    {
    }

    public override void Update()
    {
        
    }
}
