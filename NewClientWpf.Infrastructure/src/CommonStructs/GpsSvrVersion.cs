/*
 * Server protocol version codes: the default is 0, and two named variants use 1 and 2.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class GpsSvrVersion
    {
        public const int GPS_SVR_VERSION_DEFUALT = 0;
        public const int GPS_SVR_VERSION_DJWL = 1;
        public const int GPS_SVR_VERSION_JT808 = 2;
    }
}
