/// <summary>
/// A weapon's style; rangedAttack is first, so a style no table column fills is ranged.
/// </summary>
public enum WeaponType
{
    rangedAttack,
    closeAttack
}

/// <summary>
/// A weapon or item lying in a room (Normal) or on sale in the shop.
/// </summary>
public enum WeaponState
{
    Normal,
    OnSale
}

/// <summary>
/// The older name PlayerControll uses: energy weapons are the ranged ones.
/// </summary>
public static class Weapon_Type
{
    public const WeaponType EnergyWeapon = WeaponType.rangedAttack;
}
