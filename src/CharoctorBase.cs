/*
 * Base for characters that send and receive messages through CharaterManager; subclasses handle
 * them in ProcessEvent.
 */
using UnityEngine;

public abstract class CharoctorBase : MonoBase
{
    /// <summary>
    /// OnDestroy unregisters these ids, and RegistSelf does not store them here.
    /// </summary>
    public int[] msgs;  //注册消息是数组

    public void RegistSelf(MonoBase mono, params int[] msgs)
    {
        CharaterManager.GetInstance().RegistMsg(mono, msgs);
    }
    public void UnRegistSelf(MonoBase mono, params int[] msgs)
    {
        CharaterManager.instance.UnRegistMsg(mono, msgs);
    }
    public void SendMsg(MsgBase msg)
    {
        CharaterManager.instance.SendMsg(msg);
    }

    private void OnDestroy() //销毁角色和怪物的时候
    {
        if (msgs != null)
        {//身上注册了消息
            UnRegistSelf(this, msgs);
        }
    }
}
