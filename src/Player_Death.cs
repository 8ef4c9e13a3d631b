/*
 * Death state: entering clears the animator's isAlive flag, and nothing here sets it back.
 */
using UnityEngine;

public class Player_Death : FSMBase
{
    public Player_Death(Animator ani) : base(ani)
    {
    }

    public override void OnEnter()
    {
        animator.SetBool("isAlive", false);
    }

    public override void OnLeave()
    {
    }

    public override void Update()
    {
       
    }
}
