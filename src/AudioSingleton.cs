/*
 * Base for self-creating audio singletons. Instance builds a GameObject named after T when no
 * instance is registered, and each Awake overwrites the static reference with itself.
 */
using UnityEngine;
using X.Tools;
using X.UI;

public abstract class AudioSingleton<T> : MonoBehaviour where T : AudioSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }

    protected AudioSingleton() { }
    protected virtual void Awake()
    {
        instance = this as T;
    }
}
