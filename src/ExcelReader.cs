/*
 * Reads comma-separated tables stored as TextAssets under Resources/excel and turns one row into
 * an info object. getExcelReader returns a lazily created shared instance, though the public
 * constructor still allows others. Each Get* method loads its table through getCsvMessage, skips
 * the first line as a header, keeps only lines with exactly the expected column count, and fills a
 * single info object row by row until its id column equals the requested id. If no row matches,
 * the result holds the last row that had the right column count, or default values when there is
 * none.
 */
using UnityEngine;

public class ExcelReader
{
    /// <summary>
    /// Created on the first getExcelReader call and kept from then on.
    /// </summary>
    private static ExcelReader excelReader_ = null;
    public ExcelReader()
    {

    }
    public static ExcelReader getExcelReader()
    {
        if(excelReader_==null)
        {
            excelReader_ = new ExcelReader();
        }
        return excelReader_;
    }
    /// <summary>
    /// The asset must exist at Resources/excel/&lt;csvName&gt;, since Resources.Load returns null
    /// otherwise. Splitting on '\r' alone leaves a leading '\n' on each later line of a CRLF file.
    /// The Trim on each field removes it.
    /// </summary>
    public string[] getCsvMessage(string csvName)
    {
        TextAsset data = Resources.Load("excel/" + csvName, typeof(TextAsset)) as TextAsset;
        // A trailing line break leaves a last element that is empty or just '\n', which the
        // column-count checks in the Get* methods then pass over. A file with only '\n' line ends
        // comes back as one element.
        return data.text.Split('\r');
    }
    public RoleInfo GetInfo(int id)
    {
        // pos is 0 only on the first pass, so only the first line, taken as the header, is
        // skipped.
        int pos = 0;
        RoleInfo info = new RoleInfo();
        try
        {
            string[] strs = getCsvMessage("role");
            // Rows with any other number of comma-separated fields are passed over without error.
            // This includes blank lines and rows whose text holds an extra comma.
            int columnCount = 13;
            for (int i = 0; i < strs.Length; i++)
            {
                if (pos == 0)
                {
                    pos++;
                    continue;
                }
              string[] newStrs = strs[i].Split(',');
                if (newStrs.Length == columnCount)
                {
                    // The loop just maps column j to a field. int.Parse and float.Parse throw
                    // FormatException on text that is not a number, and float.Parse reads decimals
                    // by the current culture.
                    for (int j = 0; j < columnCount; j++)
                    {
                        switch (j)
                        {
                            case 0: info.role_info_type = int.Parse(newStrs[0].Trim()); break;
                            case 1: info.role_info_name = newStrs[1].Trim(); break;
                            case 2: info.role_info_name_prefab = newStrs[2].Trim(); break;
                            case 3: info.role_info_hp = int.Parse(newStrs[3].Trim()); break;
                            case 4: info.role_info_shield = int.Parse(newStrs[4].Trim()); break;
                            case 5: info.role_info_enegy = int.Parse(newStrs[5].Trim()); break;
                            case 6: info.role_info_attack = int.Parse(newStrs[6].Trim()); break;
                            case 7: info.role_info_speed = float.Parse(newStrs[7].Trim()); break;
                            case 8: info.role_info_coins_start = int.Parse(newStrs[8].Trim()); break;
                            case 9: info.role_info_skillCD = float.Parse(newStrs[9].Trim()); break;
                            case 10: info.role_skill_damage = int.Parse(newStrs[10].Trim()); break;
                            case 11: info.role_info_skillTime = float.Parse(newStrs[11].Trim()); break;
                            case 12: info.role_info_level = int.Parse(newStrs[12].Trim()); break;
                            default: break;
                        }
                    }
                    // Checked only after every field is written, so info already holds this row
                    // when break ends the search. With duplicate ids, the first matching row wins.
                    if (info.role_info_type == id)
                    {
                        break;
                    }
                }
            }

        }
        catch (System.Exception)
        {
            // Logs whatever type info holds at the failure, which is the current row's id unless
            // column 0 itself failed. It then rethrows, so the caller still gets the exception.
            Debug.Log(info.role_info_type);
            throw;
        }

        return info;
    }
    public MapInfo GetMapInfo(int id)
    {
        int pos = 0;
        MapInfo info = new MapInfo();
        try
        {
            string[] strs = getCsvMessage("map");
            // Map rows carry three fields: type, name and prefab name.
            int columnCount = 3;
            for (int i = 0; i < strs.Length; i++)
            {
                if (pos == 0)
                {
                    pos++;
                    continue;
                }
                string[] newStrs = strs[i].Split(',');
                if (newStrs.Length == columnCount)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        switch (j)
                        {
                            case 0: info.map_info_type = int.Parse(newStrs[0].Trim()); break;
                            case 1: info.map_info_name = newStrs[1].Trim(); break;
                            case 2: info.map_info_name_prefab = newStrs[2].Trim(); break;

                            default: break;
                        }
                    }
                    if (info.map_info_type == id)
                    {
                        break;
                    }
                }
            }

        }
        catch (System.Exception)
        {
            // As in GetInfo, the log shows the type info holds at the failure, and the exception
            // still reaches the caller.
            Debug.Log(info.map_info_type);
            throw;
        }

        return info;
    }
    public NPCInfo GetNPCInfo(int id)
    {
        int pos = 0;
        NPCInfo info = new NPCInfo();
        try
        {
            string[] strs = getCsvMessage("monster");
            // Monster rows must have 13 fields to be accepted, but only columns 0 to 7 and 12 are
            // read. Columns 8 to 11 are never parsed.
            int columnCount = 13;
            for (int i = 0; i < strs.Length; i++)
            {
                if (pos == 0)
                {
                    pos++;
                    continue;
                }
                string[] newStrs = strs[i].Split(',');
                if (newStrs.Length == columnCount)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        switch (j)
                        {
                            case 0: info.npc_info_type = int.Parse(newStrs[0].Trim()); break;
                            case 1: info.npc_info_name = newStrs[1].Trim(); break;
                            case 2: info.npc_info_name_prefab = newStrs[2].Trim(); break;
                            case 3: info.npc_attack = int.Parse(newStrs[3].Trim()); break;
                            case 4: info.npc_hp = int.Parse(newStrs[4].Trim()); break;
                            case 5: info.npc_drop_source = int.Parse(newStrs[5].Trim()); break;
                            case 6: info.npc_drop_enegy = int.Parse(newStrs[6].Trim()); break;
                            case 7: info.npc_drop_coin = int.Parse(newStrs[7].Trim()); break;
                            // Speed comes from the last column, index 12.
                            case 12: info.npc_speed = float.Parse(newStrs[12].Trim()); break;
                            default: break;
                        }
                    }
                    if (info.npc_info_type == id)
                    {

                        break;

                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // Unlike the other readers, this one logs the error with the requested id and does not
            // rethrow. The caller gets info as it stood at the failure, which may be partly filled
            // from the failing row.
            Debug.LogError(e);
            Debug.LogError("ReadError     " + id);
        }

        return info;
    }
    public WeaponInfo GetWeaponInfo(int id)
    {
        int pos = 0;
        WeaponInfo info = new WeaponInfo();
        try
        {
            string[] strs = getCsvMessage("weapon");
            // Weapon rows need 11 columns.
            int columnCount = 11;
            for (int i = 0; i < strs.Length; i++)
            {
                if (pos == 0)
                {
                    pos++;
                    continue;
                }
                string[] newStrs = strs[i].Split(',');
                if (newStrs.Length == columnCount)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        switch (j)
                        {
                            case 0: info.weapon_info_type = int.Parse(newStrs[0].Trim()); break;
                            case 1: info.weapon_info_name = newStrs[1].Trim(); break;
                            case 2: info.weapon_info_name_prefab = newStrs[2].Trim(); break;
                            case 3: info.weapon_info_attack = int.Parse(newStrs[3].Trim()); break;
                            case 4: info.weapon_info_consume = int.Parse(newStrs[4].Trim()); break;
                            case 5: info.weapon_info_crit = float.Parse(newStrs[5].Trim()); break;
                            case 6: info.weapon_info_excursion = float.Parse(newStrs[6].Trim()); break;
                            case 7: info.weapon_info_bulletNum = int.Parse(newStrs[7].Trim()); break;
                            // Enum.Parse accepts a WeaponType member name, matched
                            // case-sensitively, or a numeric string. Any other text throws
                            // ArgumentException.
                            case 8: info.weapon_info_style = (WeaponType)System.Enum.Parse(typeof(WeaponType), newStrs[8].Trim()); break;
                            case 9: info.weapon_info_cd = float.Parse(newStrs[9].Trim()); break;
                            case 10: info.weapon_info_price = int.Parse(newStrs[10].Trim()); break;
                            default: break;
                        }
                    }
                    if (info.weapon_info_type == id)
                    {
                        break;
                    }
                }
            }

        }
        catch (System.Exception)
        {
            // Rethrows without logging, leaving the handling to the caller.
            throw;
        }

        return info;
    }
    public ItemInfo GetItemInfo(int id)
    {
        int pos = 0;
        ItemInfo info = new ItemInfo();
        try
        {
            string[] strs = getCsvMessage("item");
            // Item rows must have six fields, but only the first five are read. Column 5 is never
            // parsed.
            int columnCount = 6;
            for (int i = 0; i < strs.Length; i++)
            {
                if (pos == 0)
                {
                    pos++;
                    continue;
                }
                string[] newStrs = strs[i].Split(',');
                if (newStrs.Length == columnCount)
                {
                    for (int j = 0; j < columnCount; j++)
                    {
                        switch (j)
                        {
                            case 0: info.item_info_type = int.Parse(newStrs[0].Trim()); break;
                            case 1: info.item_info_name = newStrs[1].Trim(); break;
                            case 2: info.item_info_name_prefab = newStrs[2].Trim(); break;
                            case 3: info.item_info_hp = int.Parse(newStrs[3].Trim()); break;
                            case 4: info.item_info_mp = int.Parse(newStrs[4].Trim()); break;
                            default: break;
                        }
                    }
                    if (info.item_info_type == id)
                    {
                        break;
                    }
                }
            }
        }
        catch (System.Exception)
        {
            throw;
        }
        
        return info;
    }



}
