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

    [Serializable]
    public abstract class UnityEventBase
    {
        List<Delegate> persistent = new List<Delegate>(), calls = new List<Delegate>();

        protected void Add(Delegate call) => (Host.Building ? persistent : calls).Add(call);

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
        public void Invoke() { foreach (UnityAction a in Listeners<UnityAction>()) a(); }
    }
}
