/*
 * Plain stand-in of UnityEngine.EventSystems for this project: EventSystem keeps the selected UI
 * object. The first enabled EventSystem is `current`. Changing the selection calls OnDeselect on
 * the old object's handlers, then OnSelect on the new one's (every enabled component of that
 * object that implements the handler, Selectables and EventTriggers alike); an exception in a
 * handler is logged and the others still run. Nothing is raycast: there is no pointer.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        [NonSerialized] GameObject selected;
        [NonSerialized] bool selecting;

        public static EventSystem current
        {
            get
            {
                enabledSystems.RemoveAll(s => s == null);
                return enabledSystems.Count > 0 ? enabledSystems[0] : null;
            }
        }

        public GameObject currentSelectedGameObject
        {
            get { return selected; }
        }

        internal bool alreadySelecting
        {
            get { return selecting; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + selected + " while already selecting an object.");
                return;
            }
            if (selected == this.selected)
            {
                return;
            }
            selecting = true;
            try
            {
                BaseEventData data = new BaseEventData(this);
                Execute<IDeselectHandler>(this.selected, h => h.OnDeselect(data));
                this.selected = selected;
                Execute<ISelectHandler>(selected, h => h.OnSelect(data));
            }
            finally
            {
                selecting = false;
            }
        }

        /// <summary>Calls a handler on every active and enabled component of the target that has it.</summary>
        internal static void Execute<T>(GameObject target, Action<T> call)
        {
            if (target == null)
            {
                return;
            }
            foreach (T handler in target.GetComponents<T>())
            {
                Behaviour behaviour = handler as Behaviour;
                if (behaviour != null && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        void OnEnable()
        {
            enabledSystems.Add(this);
        }

        void OnDisable()
        {
            enabledSystems.Remove(this);
        }
    }
}
