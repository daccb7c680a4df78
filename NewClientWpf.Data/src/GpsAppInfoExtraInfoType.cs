/*
 * Four integer codes, 1 through 4.
 */
namespace NewClientWpf.Data
{
    public static class GpsAppInfoExtraInfoType
    {
        /// <summary>
        /// As const values these are copied into callers at build time, so changing one requires
        /// rebuilding them.
        /// </summary>
        public const int GPS_APPINFO_WEBSOCKET_ADDRESS = 1;
        public const int GPS_APPINFO_LOGIN_SERVER_INFO = 2;
        public const int GPS_APPINFO_ADDRESS_SERVER_INFO = 3;
        public const int GPS_APPINFO_NEW_USER_SYSTEM = 4;
    }
}
