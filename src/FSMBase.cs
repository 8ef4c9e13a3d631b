/*
 * Abstract state for FSMManagaer: enter, per-frame update and leave hooks sharing the Animator
 * given at construction.
 */
using UnityEngine;
using UnityEngine.UI;


public abstract class FSMBase
{
    protected Animator animator;
    public abstract void OnEnter();//当进入这个状态
    public abstract void Update();//每帧都在执行
    public abstract void OnLeave();//当离开这个状态
    public FSMBase(Animator tmpAniator)
    {
        animator = tmpAniator;
    }

    public virtual void OnCopy() { }
}
