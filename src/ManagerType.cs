/// <summary>
/// Manager ids: the first message id of each manager's block of 3000 (MsgBase.GetManager).
/// UIManager.SendMsg tests for 3000; the NPC messages 9002/9003 fall in NPCManager's block; the
/// ids NetworkBehaviour switches on (24002...) fall in Character's, which is also
/// Protocol.Common.Manager1.Charater.
/// </summary>
public enum ManagerType
{
    UIManager = 3000,
    SessionManager = 6000,
    NPCManager = 9000,
    BuffManager = 12000,
    NetManager = 18000,
    DB = 21000,
    Character = 24000
}
