namespace Protocol.Common
{
    /// <summary>
    /// The manager ids as int constants, compared with MsgBase.GetManager(); the same values as
    /// ManagerType.
    /// </summary>
    public static class Manager1
    {
        public const int Charater = (int)ManagerType.Character;
        public const int DB = (int)ManagerType.DB;
    }
}
