/*
 * Instantiates prefabs from Resources under Prefabs/ through a lazily created LoadTool singleton.
 * On any exception, the prefab name is logged and null is returned.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadManager : MonoBehaviour
{
   

}

public class LoadTool
{
    private static LoadTool instance;


    public LoadTool()
    {

    }

    public static LoadTool GetInstance()
    {
        if (instance == null)
        {
            instance = new LoadTool();
        }
        return instance;
    }

    //加载角色
    public GameObject LoadGameObj(string objName, Vector2 pos, Quaternion qua)
    {
        try {
            GameObject obj = Resources.Load<GameObject>("Prefabs/" + objName);
            // pos is a Vector2, so the new object is placed at z = 0.
            return GameObject.Instantiate(obj, pos, qua);
        }
        catch (Exception)

        {

            Debug.LogError(objName);
            return null;


        }

    }


    //加载地图物品上面掉落物
    public GameObject LoadGameObj(string objName)
    {
        try
        {
            GameObject obj = Resources.Load<GameObject>("Prefabs/" + objName);
            // If the prefab is not found under Prefabs/, the lookup falls back to
            // Prefabs/Bullets/.
            if (obj == null)
                obj = Resources.Load<GameObject>("Prefabs/Bullets/" + objName);
            return GameObject.Instantiate(obj);
        }
        catch (Exception)
        {

            Debug.LogError(objName);
            return null;
        }

    }









}
