/*
 * A plain stand-in of the anti-cheat library's ObscuredInt for this project: a value type that
 * holds an int as it is and converts to and from int implicitly, so the game's arithmetic and
 * comparisons work through int. It does no encryption and detects no cheating.
 */
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt obscured)
        {
            return obscured.value;
        }

        public static ObscuredInt operator ++(ObscuredInt obscured)
        {
            return new ObscuredInt(obscured.value + 1);
        }

        public static ObscuredInt operator --(ObscuredInt obscured)
        {
            return new ObscuredInt(obscured.value - 1);
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
