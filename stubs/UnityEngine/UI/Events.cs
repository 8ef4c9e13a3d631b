// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvent with runtime
// listeners (AddListener...) and persistent ones (target + method name, as the editor wires them).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Invoking an event runs its persistent target-and-method calls first, then a snapshot of its
    /// runtime listeners, so a listener added during an Invoke first runs on the next one.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class PersistentCall { public Object target; public string method; }

    public abstract class UnityEventBase
    {
        // Persistent listeners are copied by Instantiate (targets remapped); runtime ones are not.
        public List<PersistentCall> persistent = new List<PersistentCall>();
        public void AddPersistentListener(Object target, string method) => persistent.Add(new PersistentCall { target = target, method = method });
        protected void InvokePersistent(object arg)
        {
            foreach (var p in persistent.ToArray())
            {
                if (p.target is Component c && c) Engine.Call(c, p.method, arg);
                else if (p.target) p.target.GetType().GetMethod(p.method)?.Invoke(p.target, null);
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> calls;
        List<UnityAction> Calls => calls ??= new List<UnityAction>();
        public void AddListener(UnityAction call) => Calls.Add(call);
        public void RemoveAllListeners() => Calls.Clear();
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var c in Calls.ToArray()) c();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls;
        List<UnityAction<T0>> Calls => calls ??= new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => Calls.Add(call);
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (var c in Calls.ToArray()) c(arg0);
        }
    }
}
