using System;
using System.IO;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The video settings of the VIDEO section of app.ini (read at first use and again by
    /// LoadVideoPara after the settings page saves them), and the layout the video view is in.
    /// </summary>
    public static class VideoParaHelper
    {
        public static string BufferTime1;
        public static string BufferTime2;
        public static string MaxVideo;
        public static string Steam;
        public static string TalkMonitorAutoCT;
        public static string VideoAutoCT;
        public static string VideoNoOprateAutoCT;
        public static string VideoTcpDisconentAutoCT;
        public static bool SoftStartWidthVideo;

        /// <summary>
        /// Number of video windows of the current layout.
        /// </summary>
        public static int LayoutMode = 4;

        /// <summary>
        /// Where the video view is shown (ViewLocationEnum).
        /// </summary>
        public static int ViewLocation;

        static VideoParaHelper()
        {
            LoadVideoPara();
        }

        public static void LoadVideoPara()
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "app.ini");
            BufferTime1 = IniFileHelper.ReadIniData("VIDEO", "BufferTime1", "2", file);
            BufferTime2 = IniFileHelper.ReadIniData("VIDEO", "BufferTime2", "3", file);
            MaxVideo = IniFileHelper.ReadIniData("VIDEO", "MaxVideo", "100", file);
            Steam = IniFileHelper.ReadIniData("VIDEO", "Steam", "1", file);
            TalkMonitorAutoCT = IniFileHelper.ReadIniData("VIDEO", "TalkMonitorAutoCT", "0", file);
            VideoAutoCT = IniFileHelper.ReadIniData("VIDEO", "VideoAutoCT", "0", file);
            VideoNoOprateAutoCT = IniFileHelper.ReadIniData("VIDEO", "VideoNoOprateAutoCT", "0", file);
            VideoTcpDisconentAutoCT = IniFileHelper.ReadIniData("VIDEO", "VideoTcpDisconentAutoCT", "0", file);
            SoftStartWidthVideo = IniFileHelper.ReadIniData("VIDEO", "SoftStartWidthVideo", "0", file) != "0";
        }
    }
}
