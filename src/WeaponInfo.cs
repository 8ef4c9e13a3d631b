/// <summary>
/// One row of the weapon table (Resources/excel/weapon), as ExcelReader.GetWeaponInfo fills it.
/// weapon_info_style is column 8, a WeaponType member name.
/// </summary>
public class WeaponInfo
{
    public int weapon_info_type;
    public string weapon_info_name;
    public string weapon_info_name_prefab;
    public int weapon_info_attack;
    public int weapon_info_consume;
    public float weapon_info_crit;
    public float weapon_info_excursion;
    public int weapon_info_bulletNum;
    public float weapon_info_cd;
    public int weapon_info_price;
    public WeaponType weapon_info_style;
}
