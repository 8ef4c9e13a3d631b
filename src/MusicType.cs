public partial class MusicType
{
    /// <summary>
    /// ResourcesMgr uses this enum's type name as the folder, res/music/BGM, and each member name
    /// as the file name, so renaming a member changes which clip loads.
    /// </summary>
    public enum BGM
    {
        login,
        mainScene,
        map_desert
    }
   
    /// <summary>
    /// Loaded from res/music/Player, so each name must match a clip file there.
    /// </summary>
    public enum Player
    {
        boy_injured,
        boy_dead,
        girl_injured,
        girl_dead,
        drink_liquid,
        pick_coin,
        pick_item,
        born,
        hurt_soldier,
        hurt_idiot,
        hurt_rabbit,
        hurt_loli,
        skill_loli,
        skill_idiot,
        skill_soldier,
        skill_rabbit
        
    }
    /// <summary>
    /// Loaded from res/music/UI by member name.
    /// </summary>
    public enum UI
    {
        button,
        door_open_desert,
        door_close_desert,
        transfer,
        box_open_desert,
        box_broken_desert,
        purchase_success,
        purchase_failed,
        select_role,
        sure_select,
        button2,
        //移到宝箱提示
        box_show
    }

    /// <summary>
    /// Only the type name and the member name are read, so members map to clips in
    /// res/music/Weapon, and their order or numeric value plays no part.
    /// </summary>
    public enum Weapon
    {
        cut,
        melee_,
        range_,
        MeleeWeapons107,
        MeleeWeapons104,
        MeleeWeapons113,
        MeleeWeapons105,
        MeleeWeapons110,
        MeleeWeapons117,
        ShotgunWeapons307,
         LaserWeapons401,
         OneBombWeapons202,
        OneBombWeapons210,
        ShotgunWeapons306,
        ShotgunWeapons304,
         LaserWeapons406,
          LaserWeapons403,
          LaserWeapons408,
          ShotgunWeapons313,
          ShotgunWeapons301,
          ShotgunWeapons303, //复古炎火
          LaserWeapons409,
        LaserWeapons410,
        LaserWeapons411,
        LaserWeapons412,
        LaserWeapons413,
        LaserWeapons414,
        LaserWeapons415,
        LaserWeapons416,
        LaserWeapons417,
         boom803,
        boom1002
    }

}
