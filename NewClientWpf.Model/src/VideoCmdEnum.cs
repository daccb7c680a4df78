namespace NewClientWpf.Model
{
    /// <summary>
    /// 命令集
    /// </summary>
    public enum VideoCmdEnum
    {
        /// <summary>全屏</summary>
        SizeFull,

        /// <summary>四画面</summary>
        Size4,

        /// <summary>十六画面</summary>
        Size16,

        /// <summary>选中通道视频预览</summary>
        Preview,

        /// <summary>停止选中通道视频预览</summary>
        StopPreview,

        /// <summary>暂停选中通道</summary>
        Pause,

        /// <summary>暂停所有通道</summary>
        PauseAll,

        /// <summary>恢复选中通道</summary>
        ResumePlay,

        /// <summary>恢复所有通道</summary>
        ResumeAll,

        /// <summary>播放选中通道声音</summary>
        OpenVoice,

        /// <summary>关闭选中通道声音</summary>
        CloseVoice,

        /// <summary>清除选中通道视频</summary>
        Clear,

        /// <summary>清除所有通道视频</summary>
        ClearAll,

        /// <summary>停止选中通道录像</summary>
        StopRecord,

        /// <summary>停止所有通道录像</summary>
        StopAllRecord,

        /// <summary>设置声音大小</summary>
        SetVoice,

        /// <summary>视频播放快进</summary>
        PlayFast,

        /// <summary>视频播放慢进</summary>
        PlaySlow,

        /// <summary>视频播放帧进</summary>
        PlayIFrameSolw,

        /// <summary>视频播放实时</summary>
        StreamReal,

        /// <summary>视频播放流畅</summary>
        StreamSmooth,

        /// <summary>图片采集</summary>
        Capture,

        /// <summary>图片捕获</summary>
        ClientCapture,

        /// <summary>马赛克</summary>
        Mosaic,

        // The commands of the video and record windows.
        OpenVideo,
        CloseVideo,
        Full,
        OriginalMode,
        WideScreen,
        EnableVoice,
        DisableVoice,
        StartAll,
        StopAll,
        CaptureShow,
        StartSingle,
        StopSingle,
        ClearSingle,
        StartMosaic,
        Start,
        Volume,
        CurrentFlast,
        Mask,
        FullSize,
        SlowPlay,
        FastPlay,

        // The names the video module's handlers use, each the command that the device tree, the
        // map, the polling list, the video toolbar or a video window's menu sends for it.
        PLAY = OpenVideo,
        StartTreeDoubleClick = OpenVideo,
        StartDevPreview = OpenVideo,
        CLOSEPLAY = CloseVideo,
        CURRENTRESTOREPLAY = StartSingle,
        RESTOREALLPLAY = StartAll,
        CURRENTCLOSEPLAY = StopSingle,
        CLOSEALLPLAY = StopAll,
        CURRENTCLOSEALARM = ClearSingle,
        CLOSEALLALARM = ClearAll,
        OPENSOUND = EnableVoice,
        CLOSESOUND = DisableVoice,
        TAKEPHOTO = CaptureShow,
        SnapCmd = CaptureShow,
        MANUALTAKEPHOTO = StartMosaic,
        FULLCMD = Full,
        FORTH_EIGHTCMD = OriginalMode,
        SIXTEENANDNINECMD = WideScreen,

        // The names the record player's handlers use (PlayCtl, RecordView), each the command that
        // the record window's tool bar (RecordMultipleView and its view model) sends for it. The
        // tool bar's single stop is the player's Pause, which stops the selected window.
        Play = Start,
        DrayPlay = StartAll,
        Stop = StopAll,
        CloseCurrentPlay = Clear,
        CloseSelectedPlay = ClearAll,
        VoiceOpen = OpenVoice,
        VoiceClose = CloseVoice,
        VoiceFor = Volume,
        FastForword = FastPlay,
        PlayFlast = FastPlay,
        MoveForword = SlowPlay,
        IFramePlay = CurrentFlast,
        Snapshot = Mask,
        VedioFull = FullSize,
        VedioFourToThree = Size4,
        VedioSixteenToNine = Size16
    }

    /// <summary>
    /// Each value equals the number of panes, so 9 means a 3x3 grid; RightSideBar uses 0 as a
    /// special layout.
    /// </summary>
    public static class VideoLayoutMode
    {
        public const int RightSideBar = 0;
        public const int One = 1;
        public const int Two = 2;
        public const int Four = 4;
        public const int Six = 6;
        public const int Eight = 8;
        public const int Nine = 9;
        public const int Sixteen = 16;
        public const int ThirtySix = 36;
        public const int SixtyFour = 64;
        public const int OneHundred = 100;
    }
}
