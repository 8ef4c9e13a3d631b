namespace Protocol
{
    /// <summary>
    /// Message ids the ghost AIs and AI_Level1 register; the sibling AIs register the same two as
    /// the literals 9002 and 9003 (NPCManager's block).
    /// </summary>
    public enum ProtoCode
    {
        SyncXplayerAnimatorParam = 9002,
        SyncXobjectIdlePosition = 9003
    }
}
