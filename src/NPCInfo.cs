/// <summary>
/// One row of the monster table (Resources/excel/monster), as ExcelReader.GetNPCInfo fills it.
/// </summary>
public class NPCInfo
{
    public int npc_info_type;
    public string npc_info_name;
    public string npc_info_name_prefab;
    public int npc_attack;
    public int npc_hp;
    public int npc_drop_source;
    public int npc_drop_enegy;
    public int npc_drop_coin;
    public float npc_speed;
}
