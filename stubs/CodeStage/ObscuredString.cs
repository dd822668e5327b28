/*
 * A plain stand-in of the anti-cheat library's ObscuredString for this project: a value type that
 * holds a string as it is (null included) and converts to and from string implicitly, so it can be
 * passed where a string is wanted and compared with null. It does no encryption and detects no
 * cheating.
 */
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredString
    {
        private string value;

        private ObscuredString(string value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}
