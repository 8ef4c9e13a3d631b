// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity engine).
using System;
using System.Collections;
using System.Collections.Generic;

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
        public bool CompareTag(string t) => go.tag == t;

        /// <summary>Engine hook: once per frame (after Update) on an active object, when enabled.</summary>
        internal virtual void EngineUpdate() { }
        /// <summary>True during the EngineUpdate after the component was (re)enabled or its object (re)activated.</summary>
        [NonSerialized] internal bool enabledAnew;
        [NonSerialized] internal int lastUpdate = -2;
        /// <summary>Engine hook: right after the component is added to its object.</summary>
        internal virtual void OnAttached() { }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => go.TryGetComponent(out component);
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => go.GetComponents(results);
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => go.GetComponentInChildren(type, includeInactive);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public Component GetComponentInParent(Type type) => go.GetComponentInParent(type);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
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
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value) => Engine.Call(this, methodName, value) as Coroutine;
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
