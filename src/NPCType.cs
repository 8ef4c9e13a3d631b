/// <summary>
/// Kind of enemy; bosses set Boss, every other NPC keeps Normal.
/// </summary>
public enum NPCType
{
    Normal,
    Boss
}

/// <summary>
/// Direction of the minimap's ray from a room door to its neighbour.
/// </summary>
public enum HitTowards
{
    UP,
    Down,
    Left,
    Right
}
