/*
 * Normal and Alarm file kinds, with All set to -1, apart from both.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class GpsFileType
    {
        public const int Normal = 0;
        public const int Alarm = 1;
        public const int All = -1;
    }
}
