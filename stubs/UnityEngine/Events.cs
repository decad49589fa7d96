// Stand-in for Unity's events (UnityEngine.Events): UnityAction and UnityEvent. Listeners added
// while the host builds a scene are the event's persistent ones (as if wired in the editor):
// Instantiate copies them to the clone and RemoveAllListeners keeps them; listeners added by code
// are runtime ones, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> persistent = new List<Delegate>(), calls = new List<Delegate>();

        protected void Add(Delegate call) => (Host.Building ? persistent : calls).Add(call);
        protected void Remove(Delegate call) => calls.RemoveAll(d => d.Equals(call));

        /// <summary>Removes the runtime listeners only.</summary>
        public void RemoveAllListeners() => calls.Clear();

        /// <summary>Persistent listeners first, then the others, in order added.</summary>
        protected IEnumerable<T> Listeners<T>() => persistent.Concat(calls).Cast<T>().ToArray();

        internal UnityEventBase CloneWith(Func<Delegate, Delegate> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.persistent = persistent.ConvertAll(d => map(d));
            e.calls = new List<Delegate>();
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (UnityAction a in Listeners<UnityAction>()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Listeners<UnityAction<T0>>()) a(arg0); }
    }
}
