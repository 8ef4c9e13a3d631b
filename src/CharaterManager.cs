/*
 * Routes messages: one addressed to the Charater manager is handled here through ProcessEvent, and
 * any other goes to MessageCenter.
 */
using UnityEngine;
using Protocol;

public class CharaterManager : ManagerBase
{
    public static CharaterManager instance;

    public static CharaterManager GetInstance()
    {
        return CharaterManager.instance;
    }

    private void Awake()
    {
        // GetInstance returns null until this Awake has run.
        CharaterManager.instance = this;
    }

    public void SendMsg(MsgBase msg)
    {
        if(msg.GetManager()==Protocol.Common.Manager1.Charater)
           ProcessEvent(msg);
        else
           MessageCenter.GetInstance().SendToMsg(msg);
    }

}
