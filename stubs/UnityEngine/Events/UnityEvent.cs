/*
 * Plain stand-in of UnityEngine.Events for this project: UnityEvent holds the listeners that code
 * (the host, standing in for the inspector's wiring) adds, and Invoke calls them in order. An
 * exception in one listener is logged and the rest still run. There are no persistent calls: a
 * cloned event keeps the same listeners, whose targets are not remapped to the clone.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners;

        List<UnityAction> Listeners
        {
            get
            {
                if (listeners == null)
                {
                    listeners = new List<UnityAction>();
                }
                return listeners;
            }
        }

        public void AddListener(UnityAction call)
        {
            Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            Listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in Listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
