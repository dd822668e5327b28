/*
 * A plain stand-in of the anti-cheat library's ObscuredFloat for this project: a value type that
 * holds a float as it is and converts to and from float implicitly, so the game's arithmetic and
 * comparisons work through float. It does no encryption and detects no cheating.
 */
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat
    {
        private float value;

        private ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat obscured)
        {
            return obscured.value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
