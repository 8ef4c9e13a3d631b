/*
 * Keeps user, session and room values in static fields, so any script can read or set them without
 * an instance.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    [SerializeField] public static int user_ID = 0;
    public static int user_Diamonds;
    public static int user_Level;
    public static bool isWatch;
    public static string sessionID;
    public static int rooum_ID;

    // Use this for initialization
    private void Start()
    {
    }
}
