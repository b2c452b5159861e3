// Stand-in for the Unity engine: UnityEvent and UnityAction (UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>
    /// Imitates Unity's event types: listener delegates plus events that keep scene-wired
    /// (persistent) and code-added (runtime) listeners and call the persistent ones first.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public delegate void UnityAction<T0, T1>(T0 a, T1 b);
    public delegate void UnityAction<T0, T1, T2>(T0 a, T1 b, T2 c);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Persistent listeners are what the Inspector wires in a scene: a target object and the call.
        internal readonly List<(Object target, Delegate call)> persistent = new List<(Object, Delegate)>();
        protected readonly List<Delegate> runtime = new List<Delegate>();
        public int GetPersistentEventCount() => persistent.Count;
        public Object GetPersistentTarget(int i) => persistent[i].target;
        public string GetPersistentMethodName(int i) => persistent[i].call.Method.Name;
        public void RemoveAllListeners() => runtime.Clear();
        protected IEnumerable<Delegate> Calls() => persistent.Select(p => p.call).Concat(runtime).ToList();

        internal UnityEventBase CopyFor(Dictionary<object, object> map)
        {
            UnityEventBase n = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach ((Object target, Delegate call) p in persistent)
            {
                Delegate call = p.call;
                if (call.Target is Object o && map.TryGetValue(o, out object mapped))
                    call = Delegate.CreateDelegate(call.GetType(), mapped, call.Method);
                Object t = p.target != null && map.TryGetValue(p.target, out object mt) ? (Object)mt : p.target;
                n.persistent.Add((t, call));
            }
            return n;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction a) => runtime.Add(a);
        public void RemoveListener(UnityAction a) => runtime.Remove(a);
        /// <summary>What the Inspector wires in a scene: the host's scene setup adds it.</summary>
        public void AddPersistentListener(UnityAction a) => persistent.Add((a.Target as Object, a));
        public void Invoke()
        {
            foreach (Delegate d in Calls())
                if (!(d.Target is Object o) || o) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> a) => runtime.Add(a);
        public void RemoveListener(UnityAction<T0> a) => runtime.Remove(a);
        public void AddPersistentListener(UnityAction<T0> a) => persistent.Add((a.Target as Object, a));
        /// <summary>A scene-wired method without the argument; kept as it is, so a copy re-points it.</summary>
        public void AddPersistentListener(UnityAction a) => persistent.Add((a.Target as Object, a));
        public void Invoke(T0 arg)
        {
            foreach (Delegate d in Calls())
                if (!(d.Target is Object o) || o) { if (d is UnityAction a0) a0(); else ((UnityAction<T0>)d)(arg); }
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> a) => runtime.Add(a);
        public void RemoveListener(UnityAction<T0, T1> a) => runtime.Remove(a);
        /// <summary>
        /// Unlike Unity, which skips a listener whose target object has been destroyed, this stub
        /// calls every listener here; the other two Invoke methods do skip them.
        /// </summary>
        public void Invoke(T0 a, T1 b) { foreach (Delegate d in Calls()) ((UnityAction<T0, T1>)d)(a, b); }
    }
}
