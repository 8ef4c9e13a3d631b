/*
 * Handles messages addressed to the NPC manager through ProcessEvent and passes all others to
 * MessageCenter, which drops NPCManager messages, so nothing loops back.
 */
using LitJson;
using UnityEngine;

public class NPCManager : ManagerBase
{
    private static NPCManager instance;

    public NPCManager()
    {
    }

    public static NPCManager GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == (int) ManagerType.NPCManager)
        {
            ProcessEvent(msg);
        }
        else
        {
            MessageCenter.GetInstance().SendToMsg(msg);
        }
    }
}
