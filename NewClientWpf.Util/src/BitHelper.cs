/*
 * Sets, clears and reads one bit of an int, uint, long or ulong with shifts and masks; every
 * method is static and stateless, and no overload calls another.
 */
using System;

namespace NewClientWpf.Util
{
    public class BitHelper
    {
        public static int BitSet(int bit, int targetValue)
        {
            // For example, BitSet(3, 5) gives 5 | 8 = 13; C# uses only the low five bits of an int
            // shift count, so bit 32 acts as bit 0.
            return targetValue | (1 << bit);
        }

        public static long BitSet(int bit, UInt32 targetValue)
        {
            UInt32 one = 0x01;
            UInt32 value = targetValue | (one << bit);

            return value;
        }

        public static long BitSet(int bit, long targetValue)
        {
            // The mask is a long so bits 32 to 63 can be set; the shift count uses its low six
            // bits.
            long one = 0x01;
            long value = targetValue | (one << bit);

            return value;
        }

        public static ulong BitSet(int bit, ulong targetValue)
        {
            ulong one = 0x01;
            ulong value = targetValue | (one << bit);

            return value;
        }

        public static int BitClear(int bit, int targetValue)
        {
            return targetValue & ~(1 << bit);
        }

        public static long BitClear(int bit, UInt32 targetValue)
        {
            UInt32 one = 0x01;
            // The uint result widens to a non-negative long, so BitClear(0, 13) returns 12.
            UInt32 value = targetValue & ~(one << bit);

            return value;
        }

        public static long BitClear(int bit, long targetValue)
        {
            long one = 0x01;
            long value = targetValue & ~(one << bit);

            return value;
        }

        public static int BitGet(int bit, int targetValue)
        {
            UInt32 value = (UInt32)((targetValue >> bit) & 1);
            return (int)value;
        }

        public static bool BitGet(int bit, UInt32 targetValue)
        {
            UInt32 one = 0x01;
            UInt32 value = ((targetValue >> bit) & one) == one ? one : (UInt32)0;

            return value == one;
        }

        public static bool BitGet(int bit, long targetValue)
        {
            long one = 0x01;
            long value = ((targetValue >> bit) & one) == one ? one : 0;

            return value == one;
        }
    }
}
