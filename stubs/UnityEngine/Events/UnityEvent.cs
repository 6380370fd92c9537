// Stand-in for UnityEngine.Events: runtime listeners only; they are not serialized, so a copied event has none.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> m_calls = new List<UnityAction>();

        /// <summary>
        /// There is no RemoveListener here; Unity's UnityEvent can also remove listeners.
        /// </summary>
        public void AddListener(UnityAction call) { m_calls.Add(call); }

        public void Invoke()
        {
            foreach (var call in m_calls.ToArray()) call();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in m_calls.ToArray()) call(arg0);
        }
    }
}
