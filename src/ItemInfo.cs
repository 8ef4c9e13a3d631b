/// <summary>
/// One row of the item table (Resources/excel/item), as ExcelReader.GetItemInfo fills it.
/// </summary>
public class ItemInfo
{
    public int item_info_type;
    public string item_info_name;
    public string item_info_name_prefab;
    public int item_info_hp;
    public int item_info_mp;
}
