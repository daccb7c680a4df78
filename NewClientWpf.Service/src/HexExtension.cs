namespace NewClientWpf.Service
{
    public static class HexExtension
    {
        /// <summary>
        /// The value as four upper-case hex digits (two bytes), e.g. 291 gives "0123", as the OBD
        /// fault codes are named ("P0123").
        /// </summary>
        public static string To2ByteHex(this int value)
        {
            return (value & 0xFFFF).ToString("X4");
        }
    }
}
