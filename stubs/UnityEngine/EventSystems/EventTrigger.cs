/*
 * Plain stand-in of UnityEngine.EventSystems for this project: EventTrigger, a component that
 * receives the UI events of its object through virtual methods for subclasses to override. It
 * holds no inspector-made trigger list; the pointer methods exist to be overridden but no pointer
 * is simulated, so nothing calls them.
 */
namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler
    {
        public virtual void OnSelect(BaseEventData eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData eventData)
        {
        }

        public virtual void OnMove(AxisEventData eventData)
        {
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
