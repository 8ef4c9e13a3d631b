using UnityEngine;

namespace X.Tools
{
    /// <summary>
    /// MonoBehaviour singleton: Instance is the last one to wake. Subclasses hook OnAwake, OnStart
    /// and OnDestroy, which run from Unity's Awake, Start and OnDestroy.
    /// </summary>
    public class XMonoSingleton<T> : MonoBehaviour where T : XMonoSingleton<T>
    {
        public static T Instance { get; private set; }

        private void Awake()
        {
            Instance = (T)this;
            OnAwake();
        }

        private void Start()
        {
            OnStart();
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
