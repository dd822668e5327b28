/*
 * Plain stand-in of UnityEngine.UI for this project: Selectable, the base of Button. It keeps
 * interactable and navigation; OnSelect (from the EventSystem or called by code) and Select make
 * this object the EventSystem's selection. Navigation is only kept: the input module moves the
 * selection in creation order. No colour transition is drawn.
 */
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct Navigation
    {
    }

    public class Selectable : MonoBehaviour, ISelectHandler
    {
        public bool interactable = true;
        public Navigation navigation;

        public virtual void OnSelect(BaseEventData eventData)
        {
            Select();
        }

        public virtual void Select()
        {
            EventSystem system = EventSystem.current;
            if (system == null || system.alreadySelecting || system.currentSelectedGameObject == gameObject)
            {
                return;
            }
            system.SetSelectedGameObject(gameObject);
        }
    }
}
