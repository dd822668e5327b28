/*
 * A plain stand-in of the anti-cheat library's ObscuredBool for this project: a value type that
 * holds a bool as it is and converts to and from bool implicitly, so `if (x)`, `!x` and `x == true`
 * work through bool. It does no encryption and detects no cheating.
 */
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool
    {
        private bool value;

        private ObscuredBool(bool value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
