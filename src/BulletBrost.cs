/*
 * Gives a bullet object one tint at Awake: initColor picks a color, and Awake copies it to the
 * start color of the particle system on the first child and to the object's own SpriteRenderer.
 * The object needs a SpriteRenderer and a first child carrying a ParticleSystem, or Awake throws
 * before the color is applied.
 */
using UnityEngine;

public class BulletBrost : MonoBehaviour
{
    /// <summary>
    /// Result of initColor, kept so Awake can hand the same value to both renderers.
    /// </summary>
    Color co;
    /// <summary>
    /// Scratch field that initColor writes and returns; if no case matches it keeps its default,
    /// with all components zero, so the tint would be fully transparent.
    /// </summary>
    private Color color;

    private void Awake()
    {
        co = initColor();
        // MainModule is a struct, but Unity's module structs pass property sets on to the particle
        // system, so writing through this copy still changes it.
        ParticleSystem.MainModule par = transform.GetChild(0).GetComponent<ParticleSystem>().main;
        par.startColor = co;
        transform.GetComponent<SpriteRenderer>().color = co;
    }

    /// <summary>
    /// Chooses the tint by matching a weapon name against the cases below; the value switched on is
    /// a fixed literal, so the first case is the one taken.
    /// </summary>
    private Color initColor()
    {
        switch ("OneBombWeapons201")
        {
            case "OneBombWeapons201":
                // Color with three arguments sets alpha to 1, so this yields opaque black; every
                // listed case assigns this same value.
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons202":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons203":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons204":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons205":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons206":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons207":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons208":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons209":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons210":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons211":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons212":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons213":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons214":
                color = new Color(0f, 0f, 0f);
                break;
            case "OneBombWeapons215":
                color = new Color(0f, 0f, 0f);
                break;
            //----------------------------------------------
            case "ShotgunWeapons301":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons302":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons303":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons304":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons305":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons306":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons307":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons308":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons309":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons310":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons311":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons312":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons313":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons314":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons315":
                color = new Color(0f, 0f, 0f);
                break;
            case "ShotgunWeapons316":
                color = new Color(0f, 0f, 0f);
                break;
            //---------------------
            case "LaserWeapons401":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons402":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons403":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons404":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons405":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons406":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons407":
                color = new Color(0f, 0f, 0f);
                break;
            case "LaserWeapons408":
                color = new Color(0f, 0f, 0f);
                break;
            default:
                // Reached only for a name that is not listed; color then keeps whatever it held
                // before, which at first is all zeros.
                Debug.LogError("Bullet burst type  error!!!");
                break;
        }
        // Returns the field rather than a local, so Awake receives the last assignment the switch
        // made.
        return color;
    }
}
