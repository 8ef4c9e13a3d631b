/*
 * Turns the local player's current weapon into a string: getWeaponBulletPar reads the weapon's
 * name from the PlayerBase on GameManager.LocalPlayerTransform and hands it to setSeqFrameColor.
 * Awake publishes the component through the static instance field for other code to reach.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections.Concurrent;


public class BulletParColorControll : MonoBehaviour
{
    public static BulletParColorControll instance;
    #region 武器特效对应颜色类

    
    private enum BulletPar
    {
        Orange_Yellow,
        Blue_LightBlue,
        LightBlue_White
    }
    #endregion

    private void Awake()
    {
        // Each Awake overwrites the static field, so with several of these components the last one
        // awakened is the one stored.
        instance = this;
    }
    void getBulletPar(BulletPar par)
    {
        switch (par)
        {
            case BulletPar.Orange_Yellow:
                break;
            case BulletPar.Blue_LightBlue:
                break;
            case BulletPar.LightBlue_White:
                break;
        }
    }

    #region  武器碰撞颜色
    /// <summary>
    /// Matching is exact and case-sensitive on the whole name. A name outside the listed cases
    /// leaves the switch and reaches the same return as a listed one.
    /// </summary>
    public string setSeqFrameColor(string gunName)
    {
        switch (gunName)
        {
            case "OneBombWeapons210": break;
            case "ShotgunWeapons301": break;
            case "ShotgunWeapons303": break;
            case "ShotgunWeapons304": break;
            case "ShotgunWeapons306": break;
            case "ShotgunWeapons307": break;
            case "ShotgunWeapons313": break;
            case "LaserWeapons401": break;
            case "LaserWeapons403": break;
            case "LaserWeapons406": break;
            case "LaserWeapons408": break;
        }
        return string.Empty;
    }
    #endregion

    private static Dictionary<string, int> hk;
    private string weaponName;
    /// <summary>
    /// weaponName is kept in a field as well as passed on, so it holds the name from the latest
    /// call.
    /// </summary>
    public string getWeaponBulletPar(int id)
    {
        GameObject go = GameManager.LocalPlayerTransform.gameObject;

        weaponName = go.GetComponent<PlayerBase>().role_current_weapon.name;
        return setSeqFrameColor(weaponName);
    }
}
