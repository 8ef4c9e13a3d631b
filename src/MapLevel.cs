/*
 * Takes the first two digits of this object's name, so a name with digits 2 and 3 gives mapName
 * "2-3" and mapLevel (2-1)*5+3 = 8; fewer than two digits throws.
 */
using UnityEngine;

public class MapLevel : MonoBehaviour
{
    public string mapName; //注：地图号是由1-5 2-5 组成 代表波数-房间号
    public int mapLevel; // 记录为几章几关
    void Start()
    {
        string floor = System.Text.RegularExpressions.Regex.Replace(transform.name, "[^0-9]+", string.Empty);
        mapName = floor[0] + "-" + floor[1];
        mapLevel = (System.Int32.Parse(floor[0] + string.Empty) - 1) * 5 + System.Int32.Parse(floor[1] + string.Empty);
    }
}
