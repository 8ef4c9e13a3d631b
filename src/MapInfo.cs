/// <summary>
/// One row of the map table (Resources/excel/map), as ExcelReader.GetMapInfo fills it.
/// </summary>
public class MapInfo
{
    public int map_info_type;
    public string map_info_name;
    public string map_info_name_prefab;
}
