/*
 * Plain stand-in of UnityEngine.UI for this project: Button. Submitting it while it is active,
 * enabled and interactable invokes onClick, whose listeners code adds (as the inspector wires
 * them in the editor). There is no pointer click.
 */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                clicked.Invoke();
            }
        }
    }
}
