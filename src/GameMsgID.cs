/// <summary>
/// Character message ids (block 24000, ManagerType.Character), so that CharaterManager hands them
/// to NetworkBehaviour. The four input messages take the ids NetworkBehaviour registers as
/// literals and handles by name (24002-24005); the others take ids none of its literals use.
/// </summary>
public enum GameMsgID
{
    UICreated = 24001,
    PlayerMove = 24002,
    PlayerAttack = 24003,
    PlayerPickWeapon = 24004,
    AttackEnd = 24005,
    SkillStart = 24006,
    SkillEnd = 24007,
    SourceUpdate = 24010,
    PlayerTakeBullect = 24011,
    BossShoot = 24015,
    BossDamage = 24016
}

/// <summary>
/// NPC message ids (NPCManager's block); the other AIs register the same ids as 9002 and 9003.
/// </summary>
public enum EventEnum
{
    MonsterDeade = 9002,
    ChangeRolled = 9003
}
