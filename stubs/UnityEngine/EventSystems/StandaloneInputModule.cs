/*
 * Plain stand-in of UnityEngine.EventSystems for this project: StandaloneInputModule, beside the
 * current EventSystem, reads the virtual axes and buttons its fields name. Each frame a fresh
 * press of the horizontal or vertical axis (non-zero where last frame's value was not) calls
 * OnMove on the selected object's handlers, then selects the previous (up, left) or next (down,
 * right) active, enabled, interactable Button in creation order, without wrapping. Otherwise a
 * press of the submit button calls OnSubmit on the selected object's handlers (a Button's invokes
 * its onClick). Nothing happens while no active object is selected. Cancel is kept but not sent, and
 * there is no pointer or touch handling.
 */
using System;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : MonoBehaviour
    {
        public string horizontalAxis = "Horizontal";
        public string verticalAxis = "Vertical";
        public string submitButton = "Submit";
        public string cancelButton = "Cancel";

        [NonSerialized] float lastHorizontal;
        [NonSerialized] float lastVertical;

        void Update()
        {
            EventSystem system = GetComponent<EventSystem>();
            if (system == null || system != EventSystem.current)
            {
                return;
            }
            float horizontal = Input.GetAxisRaw(horizontalAxis);
            float vertical = Input.GetAxisRaw(verticalAxis);
            MoveDirection direction = MoveDirection.None;
            if (horizontal != 0f && Math.Sign(horizontal) != Math.Sign(lastHorizontal))
            {
                direction = horizontal > 0f ? MoveDirection.Right : MoveDirection.Left;
            }
            else if (vertical != 0f && Math.Sign(vertical) != Math.Sign(lastVertical))
            {
                direction = vertical > 0f ? MoveDirection.Up : MoveDirection.Down;
            }
            lastHorizontal = horizontal;
            lastVertical = vertical;

            GameObject selected = system.currentSelectedGameObject;
            if (selected == null || !selected.activeInHierarchy)
            {
                return;
            }
            if (direction != MoveDirection.None)
            {
                AxisEventData data = new AxisEventData(system);
                data.moveDir = direction;
                EventSystem.Execute<IMoveHandler>(selected, h => h.OnMove(data));
                Navigate(system, selected, direction == MoveDirection.Down || direction == MoveDirection.Right);
            }
            else if (Input.GetButtonDown(submitButton))
            {
                BaseEventData data = new BaseEventData(system);
                EventSystem.Execute<ISubmitHandler>(selected, h => h.OnSubmit(data));
            }
        }

        static void Navigate(EventSystem system, GameObject from, bool forward)
        {
            int fromId = from.GetInstanceID();
            Button best = null;
            foreach (Button button in FindObjectsOfType<Button>())
            {
                int id = button.gameObject.GetInstanceID();
                if (!button.enabled || !button.interactable || id == fromId || (id > fromId) != forward)
                {
                    continue;
                }
                int bestId = best == null ? 0 : best.gameObject.GetInstanceID();
                if (best == null || (forward ? id < bestId : id > bestId))
                {
                    best = button;
                }
            }
            if (best != null)
            {
                system.SetSelectedGameObject(best.gameObject);
            }
        }
    }
}
