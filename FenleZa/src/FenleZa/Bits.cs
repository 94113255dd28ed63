/*
 * Gives the largest value an n-bit field can hold, 2^n - 1. For example, 12 bits gives 4095.
 */
namespace FenleZa
{
    using System;

    public class Bits
    {
        public static short BitsMaxShortValue(int bitsCount)
        {
            return (short)(Math.Pow(2, bitsCount) - 1);
        }

        public static uint BitsMaxUInt32Value(int bitsCount)
        {
            return (uint)(Math.Pow(2, bitsCount) - 1);
        }
    }
}
