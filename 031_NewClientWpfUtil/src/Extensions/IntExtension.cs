namespace NewClientWpf.Util.Extensions
{
    public static class IntExtension
    {
        /// <summary>
        /// Whether bit index (0 = lowest) is set.
        /// </summary>
        public static bool Bit(this int value, int index)
        {
            return ((value >> index) & 1) == 1;
        }

        /// <summary>
        /// Whether channel index (0-based) is enabled in a channel mask. A mask of null means
        /// every channel is enabled.
        /// </summary>
        public static bool ChannelEnable(this uint? mask, int index)
        {
            return mask == null || mask.Value.ChannelEnable(index);
        }

        public static bool ChannelEnable(this uint mask, int index)
        {
            return index >= 0 && index < 32 && ((mask >> index) & 1u) == 1u;
        }
    }
}
