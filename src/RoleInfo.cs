/// <summary>
/// One row of the role table (Resources/excel/role), as ExcelReader.GetInfo fills it.
/// </summary>
public class RoleInfo
{
    public int role_info_type;
    public string role_info_name;
    public string role_info_name_prefab;
    public int role_info_hp;
    public int role_info_shield;
    public int role_info_enegy;
    public int role_info_attack;
    public float role_info_speed;
    public int role_info_coins_start;
    public float role_info_skillCD;
    public int role_skill_damage;
    public float role_info_skillTime;
    public int role_info_level;
}
