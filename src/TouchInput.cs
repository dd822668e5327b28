/*
 * Declares a Unity component with no fields or methods of its own.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour
{
}
