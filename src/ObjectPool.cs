/*
 * Keeps one lazily created pool that hands out GameObjects by name. It reuses inactive ones it
 * holds and otherwise instantiates a prefab loaded from Resources. RecycleObj deactivates an
 * object and files it under its current name, which GetObj set to the requested name. GetObj then
 * reactivates the first stored entry and removes it from the list. Prefabs are cached per name
 * after their first load, and Free empties both dictionaries without destroying any objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool{
	private static ObjectPool instance;
	private Dictionary<string,List<GameObject>> pool;
	private Dictionary<string,GameObject> prefabs;
	private ObjectPool(){
		pool = new Dictionary<string,List<GameObject>>();
		prefabs = new Dictionary<string,GameObject>();
	}
	public static ObjectPool GetInstance(){
		if (instance == null) {
			instance = new ObjectPool();
		}
		return instance;
	}
	public GameObject GetObj(string objName){
		GameObject newObject = null;
		// Destroyed entries compare equal to null in Unity, and those and any already active
		// entries are dropped before the method recurses to try the next. Each recursion removes
		// one entry, so it ends once the list is empty.
		if (pool.ContainsKey(objName) && pool[objName].Count > 0) {
			newObject = pool[objName][0];
			if(newObject == null) {
				pool[objName].Remove(newObject);
				return GetObj(objName);
			}
			if (newObject.activeSelf) {
				pool[objName].Remove(newObject);
				return GetObj(objName);
			}
			newObject.SetActive(true);
			pool[objName].Remove(newObject);
			return newObject;
		}
		GameObject prefab = null;
		if (prefabs.ContainsKey(objName)) {
			prefab = prefabs[objName];
		}else{
			// Looks in Resources/Prefabs first and falls back to Resources/Prefabs/Bullets.
			prefab = Resources.Load<GameObject>("Prefabs/" + objName);

            if (prefab == null)
            {
				prefab = Resources.Load<GameObject>("Prefabs/Bullets/" + objName);
			}

			prefabs.Add(objName,prefab);
		}

		newObject = GameObject.Instantiate(prefab);
		// Instantiate adds "(Clone)" to the name. Resetting it matters because RecycleObj files
		// objects by obj.name.
		newObject.name = objName;
		return newObject;
	}
	
	/// <summary>
	/// 回收物体
	/// </summary>
	/// <param name="obj">物体标签</param>
    public void RecycleObj(GameObject obj)
    {
        if (pool.ContainsKey(obj.name))
        {
            obj.SetActive(false);
            pool[obj.name].Add(obj);
        }
        else
        {
            pool.Add(obj.name, new List<GameObject>() { obj });
            obj.SetActive(false);
        }
    }
	public void Free(){
		prefabs.Clear();
		foreach (var item in pool) {
			if (item.Value.Count > 0) {
				item.Value.Clear();
			}
		}
		pool.Clear();
	}
}
