/*
 * Routes a message to a manager by the number its GetManager returns. Awake stores the instance
 * that GetInstance returns, which is null until then.
 */
using UnityEngine;

public class MessageCenter : MonoBehaviour
{
    private static MessageCenter instance;


    private MessageCenter()
    {
    }

    public static MessageCenter GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        instance = this;
    }

    public void SendToMsg(MsgBase tmpMsg)
    {
        AnasysisMsg(tmpMsg);
    }

    /// <summary>
    /// Null messages are ignored. Only UIManager and Character messages are forwarded, and every
    /// other value, including NPCManager, is dropped without a log.
    /// </summary>
    private void AnasysisMsg(MsgBase tmpMsg)
    {
        if (tmpMsg == null) return;
        int manager = tmpMsg.GetManager();
        switch (manager)
        {
            case 0:

                break;
            case (int) ManagerType.UIManager:
                UIManager.instance.SendMsg(tmpMsg);
                break;
            case (int) ManagerType.SessionManager:

                break;
            case (int) ManagerType.BuffManager:

                break;
            case (int) ManagerType.Character:
                CharaterManager.GetInstance().ProcessEvent(tmpMsg);
                break;
            case (int) ManagerType.NPCManager:

                break;
            case (int) ManagerType.NetManager:

                break;
            default:
                break;
        }
    }
}
