namespace MIVOMEX.Framework.Utilities
{
    /// <summary>
    /// Static helpers for one bit at a time; bit is a zero-based position, 0 being the least
    /// significant bit.
    /// </summary>
    public static class BitHelper
    {
        /// <summary>
        /// C# masks an int shift count to its low five bits, so bit 32 acts as bit 0 and bit 31
        /// sets the sign.
        /// </summary>
        public static int BitSet(int bit, int targetValue)
        {
            return targetValue | (1 << bit);
        }

        public static int BitClear(int bit, int targetValue)
        {
            return targetValue & ~(1 << bit);
        }

        /// <summary>
        /// Arithmetic shift copies the sign, yet masking with 1 leaves only 0 or 1.
        /// </summary>
        public static int BitGet(int bit, int targetValue)
        {
            return (targetValue >> bit) & 1;
        }

        public static bool BitGet(int bit, long targetValue)
        {
            return ((targetValue >> bit) & 1L) == 1L;
        }
    }
}
