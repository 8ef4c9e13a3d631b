// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] GameObject go;
        internal void Attach(GameObject owner) { go = owner; }
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }
        /// <summary>
        /// Any string is compared as is here, while Unity reports an error for a tag that is not
        /// defined in the project.
        /// </summary>
        public bool CompareTag(string t) => go.tag == t;

        /// <summary>Engine hook: once per frame (after Update) on an active object, when enabled.</summary>
        internal virtual void EngineUpdate() { }
        /// <summary>True during the EngineUpdate after the component was (re)enabled or its object (re)activated.</summary>
        [NonSerialized] internal bool enabledAnew;
        [NonSerialized] internal int lastUpdate = -2;
        /// <summary>Engine hook: right after the component is added to its object.</summary>
        internal virtual void OnAttached() { }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObject != null && gameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
            }
        }
        internal void SetEnabledSilently(bool v) { enabledValue = v; }
        public bool isActiveAndEnabled => enabledValue && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => Engine.Call(this, methodName, null) as Coroutine;
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
    }
}
