/*
 * Plain stand-in of UnityEngine.Events for this project: UnityEvent (and UnityEvent<T0>, whose
 * listeners take one argument) holds the listeners that code (the host, standing in for the
 * inspector's wiring) adds, and Invoke calls them in order. An
 * exception in one listener is logged and the rest still run. A cloned event keeps the same
 * listeners; one that calls a method of an object in the cloned hierarchy calls the clone's, as
 * Unity remaps the inspector's calls.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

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

    [Serializable]
    public class UnityEvent<T0>
    {
        readonly UnityEvent calls = new UnityEvent();
        T0 argument;

        public void AddListener(UnityAction<T0> call)
        {
            calls.AddListener(() => call(argument));
        }

        public void Invoke(T0 arg0)
        {
            argument = arg0;
            calls.Invoke();
        }
    }
}
