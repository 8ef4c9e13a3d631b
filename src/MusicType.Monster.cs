public partial class MusicType
{
    /// <summary>
    /// Monster clips (res/music/Monster/&lt;name&gt;). MusicMgr and ResourcesMgr take this type, but no
    /// code names a member, so it has none.
    /// </summary>
    public enum Monster
    {
    }
}
