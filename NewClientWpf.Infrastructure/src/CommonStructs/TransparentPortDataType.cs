/*
 * Data type codes for transparent port data. The values are sparse: 0, 11, 65 and 66 (0x41, 0x42),
 * then 240, 247 and 248 (0xF0, 0xF7, 0xF8).
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class TransparentPortDataType
    {
        public const int GNSS_MDULE_GPS_DATA = 0;
        public const int IC_CARD_DATA = 11;
        public const int PORT1_TRANSPARENT_DATA = 65;
        public const int PORT2_TRANSPARENT_DATA = 66;
        public const int USER_CUSTOM_TRANSPARENT_DATA = 240;
        public const int USER_CUSTOM_STATUS_TRANSPARENT_DATA = 247;
        public const int USER_CUSTOM_INFO_TRANSPARENT_DATA = 248;
    }
}
