/*
 * Lazily created singleton that handles messages addressed to the DB manager through ProcessEvent
 * and forwards all others to MessageCenter.
 */
using UnityEngine;

public class DBManager : ManagerBase
{

    public static DBManager instance;
    public static DBManager GetInstance()
    {
        // The first call creates the instance, and later calls reuse it.
        if (DBManager.instance == null)
        {
            DBManager.instance = new DBManager();
        }
        return DBManager.instance;
    }

    public void SendMsg(MsgBase msg)
    {
        if (msg.GetManager() == Protocol.Common.Manager1.DB)
            ProcessEvent(msg);
        else
            MessageCenter.GetInstance().SendToMsg(msg);
    }
}
