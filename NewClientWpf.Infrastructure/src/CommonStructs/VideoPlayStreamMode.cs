/*
 * Playback stream source codes, starting at 1: file, real-time, merged real-time, and synchronized
 * playback.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class VideoPlayStreamMode
    {
        public const int File = 1;      //视频文件流
        public const int Real = 2;      //视频实时流
        public const int Influent = 3;  //汇流实时流(兼容H.264)
        public const int Sync = 4;      //同步播放
    }
}
