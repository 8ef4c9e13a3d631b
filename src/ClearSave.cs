/*
 * Publishes the most recently awakened instance through the static Instance field.
 */
using UnityEngine;

public class ClearSave : MonoBehaviour
{
    public static ClearSave Instance;

    void Awake()
    {
        Instance = this;
    }
    public void ClearAllSave()
    {
    }
}
