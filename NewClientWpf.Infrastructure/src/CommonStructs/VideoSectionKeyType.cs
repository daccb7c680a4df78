namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 视频ini自定义节点字符串常量
    /// </summary>
    public static class VideoSectionKeyType
    {
        /// <summary>
        /// 码流选择
        /// </summary>
        public const string Stream = "Steam";

        /// <summary>
        /// 一级缓冲区大小
        /// </summary>
        public const string BufferTime1 = "BufferTime1";

        /// <summary>
        /// 二级缓冲大小
        /// </summary>
        public const string BufferTime2 = "BufferTime2";

        /// <summary>
        /// 子码流缓冲区大小
        /// </summary>
        public const string SubStreamBufferSize = "SubBufferSize";

        /// <summary>
        /// 主码流缓冲区大小
        /// </summary>
        public const string MainStreamBufferSize = "MainBufferSize";

        /// <summary>
        /// 对讲，视频监听自动关闭时间
        /// </summary>
        public const string TalkMonitorAutoCT = "TalkMonitorAutoCT";

        /// <summary>
        /// 视频自动关闭时间
        /// </summary>
        public const string VideoAutoCT = "VideoAutoCT";

        /// <summary>
        /// 视频无操作自动关闭时间
        /// </summary>
        public const string VideoNoOperateAutoCT = "VideoNoOprateAutoCT";

        /// <summary>
        /// 视频TCP突然断开自动关闭时间
        /// </summary>
        public const string VideoTcpDisconentAutoCT = "VideoTcpDisconentAutoCT";
           
        /// <summary>
        /// 同时打开最大视频路数
        /// </summary>
        public const string MaxVideo = "MaxVideo";
        
        /// <summary>
        /// 视频颜色格式
        /// </summary>
        public const string Rgb16 = "Rgb16";

        /// <summary>
        /// 请求视频时同时打开视频+声音
        /// </summary>
        public const string OpenVideoWidthVoice = "OpenVideoWidthVoice";

        /// <summary>
        /// 是否抓拍前3秒存照片
        /// </summary>
        public const string SavePrePicture = "SavePrePicture";

        /// <summary>
        /// 视频启动时同时跳转到视频页
        /// </summary>
        public const string SoftStartWidthVideo = "SoftStartWidthVideo";

        /// <summary>
        /// 视频页面的模式(0视频区域为主，1右侧视频条)
        /// </summary>
        public const string VideoLayoutMode = "VideoLayoutMode";

        /// <summary>
        /// 视频画布的缩放方式(0拉伸，1正常，2比例)
        /// </summary>
        public const string AspectRatio = "AspectRatio";

        /// <summary>
        /// 使能视频声音
        /// </summary>
        public const string EnableVideoVoice = "EnableVideoVoice";

        /// <summary>
        /// 视频音量
        /// </summary>
        public const string VideoVoiceVolume = "VideoVoiceVolume";

        /// <summary>
        /// 视频类型模式
        /// </summary>
        public const string VideoStreamMode = "VideoStreamMode";

        /// <summary>
        /// 视频流量控制模式
        /// </summary>
        public const string FlowRateMode = "FlowRateMode";

        /// <summary>
        /// 视频页面跳转页面序号
        /// </summary>
        public const string VideoTabIndex = "VideoTabIndex";
    }
}
