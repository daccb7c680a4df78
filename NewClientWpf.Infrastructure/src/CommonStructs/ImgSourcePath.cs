/*
 * WPF pack URIs for map, tree and video placeholder images. Every path points into the
 * NewClientWpf.Resource assembly, so each image must be compiled into that assembly as a resource
 * at the given folder and name. Otherwise, loading the URI fails when it is used at run time.
 */
namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class ImgSourcePath
    {
        public const string Channel1 = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png";
        public const string Channel3 = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_3.png";
        public const string Channel4 = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_4.png";
        /// <summary>
        /// Root and Group use .bmp files, while the other map images use .png, so the extension
        /// must match the stored file exactly.
        /// </summary>
        public const string Root = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/root.bmp";
        public const string Group = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp";
        /// <summary>
        /// The video frame and audio placeholder images are under Img/Video, not Img/Map like the
        /// rest.
        /// </summary>
        public const string VideoFrameDefaultImg = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Video/videodefaultframe.png";
        public const string AudioDefaultImg = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Video/wav.png";
        public const string Lock = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/lock.png";
        public const string Unlock = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/unlock.png";
        public const string LockAlarm = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/lockalarm.png";
        public const string UnlockAlarm = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/unlockalarm.png";
    }
}
