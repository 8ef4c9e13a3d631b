/// <summary>
/// Role type ids (the role table's first column), compared with PlayerBase.role_type.
/// </summary>
public static class Role_type
{
    public const int NormalSoldier = 0x01000001;
    public const int CloseLoli = 0x01000002;
    public const int Idiot = 0x01000003;
    public const int Rabbit = 0x01000004;
}

/// <summary>
/// The same role type ids under the names HandleButton uses.
/// </summary>
public static class RoleID
{
    public const int Dabing = Role_type.NormalSoldier;
    public const int Shazi = Role_type.Idiot;
    public const int Tuzi = Role_type.Rabbit;
}
