/*
 * Download content filter codes from 1 to 5: all, recordings, images, alarm recordings and alarm
 * images.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class WifiDownloadTaskDownloadType
    {
        public const int All = 1;
        public const int Record = 2;
        public const int Image = 3;
        public const int AlarmRecord = 4;
        public const int AlarmImage = 5;
    }
}
