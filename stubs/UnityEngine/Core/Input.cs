/*
 * Plain stand-in of the Unity engine for this project: Input, fed by the host's key script. A key
 * pressed by the host is down for one frame and up the next; virtual buttons and axes map names to
 * keys as the project's input settings do; a tap is a touch that begins and then ends.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public int fingerId;
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static bool tapQueued;
        static readonly Dictionary<string, KeyCode[]> buttons = new Dictionary<string, KeyCode[]>();
        static readonly Dictionary<string, KeyCode[][]> axes = new Dictionary<string, KeyCode[][]>();

        /// <summary>
        /// Settable here so the host can choose the orientation; in Unity deviceOrientation is
        /// read-only and comes from the device.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get; set; }

        /// <summary>The project's input settings: a virtual button and the keys that press it.</summary>
        public static void SetButton(string name, params KeyCode[] keys)
        {
            buttons[name] = keys;
        }

        /// <summary>The project's input settings: an axis, its negative and its positive keys.</summary>
        public static void SetAxis(string name, KeyCode[] negative, KeyCode[] positive)
        {
            axes[name] = new[] { negative, positive };
        }

        /// <summary>The host presses keys: down in the next frame, up in the one after.</summary>
        public static void Press(params KeyCode[] keys)
        {
            queued.UnionWith(keys);
        }

        public static void Tap()
        {
            tapQueued = true;
        }

        internal static void Reset()
        {
            queued.Clear();
            down.Clear();
            up.Clear();
            touches.Clear();
            tapQueued = false;
            buttons.Clear();
            axes.Clear();
            deviceOrientation = DeviceOrientation.Unknown;
        }

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
            bool ended = touches.Count > 0;
            touches.Clear();
            if (tapQueued)
            {
                // The tap's touch keeps position zero and finger id 0, while a Unity touch reports
                // the screen point and the finger that made it.
                touches.Add(new Touch { phase = TouchPhase.Began });
                tapQueued = false;
            }
            else if (ended)
            {
                touches.Add(new Touch { phase = TouchPhase.Ended });
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        /// <summary>
        /// True only in the frame a key is pressed, since keys here are never held; in Unity GetKey
        /// stays true for every frame the key is held down.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(KeyFromName(name));
        }

        public static bool GetKeyUp(string name)
        {
            return GetKeyUp(KeyFromName(name));
        }

        /// <summary>Unity's key names: "space", "return", "a", "f10", "[", "joystick button 0".</summary>
        static KeyCode KeyFromName(string name)
        {
            string n = name.ToLowerInvariant();
            if (n.StartsWith("joystick button "))
            {
                return (KeyCode)Enum.Parse(typeof(KeyCode), "JoystickButton" + n.Substring(16));
            }
            switch (n)
            {
                case "[": return KeyCode.LeftBracket;
                case "]": return KeyCode.RightBracket;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.KeypadEnter;
            }
            if (n.Length == 1 && char.IsDigit(n[0]))
            {
                return KeyCode.Alpha0 + (n[0] - '0');
            }
            if (Enum.TryParse(n, true, out KeyCode key))
            {
                return key;
            }
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetButtonDown(string name)
        {
            if (axes.ContainsKey(name))
            {
                return GetAxisRaw(name) != 0f;
            }
            if (!buttons.TryGetValue(name, out KeyCode[] keys))
            {
                throw new ArgumentException("Input Button " + name + " is not setup.");
            }
            return Array.Exists(keys, k => down.Contains(k));
        }

        public static float GetAxisRaw(string name)
        {
            if (!axes.TryGetValue(name, out KeyCode[][] keys))
            {
                throw new ArgumentException("Input Axis " + name + " is not setup.");
            }
            if (Array.Exists(keys[1], k => down.Contains(k)))
            {
                return 1f;
            }
            return Array.Exists(keys[0], k => down.Contains(k)) ? -1f : 0f;
        }

        /// <summary>
        /// Returns the raw -1, 0 or 1 at once; Unity's GetAxis smooths keyboard axes toward that
        /// value over several frames.
        /// </summary>
        public static float GetAxis(string name)
        {
            return GetAxisRaw(name);
        }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }
}
