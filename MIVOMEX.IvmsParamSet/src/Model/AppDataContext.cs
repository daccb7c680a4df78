namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Session and device data shared across the tool. These are plain properties with no change
    /// notification.
    /// </summary>
    public class AppDataContext
    {
        /// <summary>
        /// Culture name used until another is set.
        /// </summary>
        public string Lang { get; set; } = "zh-CN";
        public string Session { get; set; }
        public string LoginSvrIp { get; set; }
        /// <summary>
        /// The ushort type limits the port to 0 through 65535.
        /// </summary>
        public ushort LoginPort { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }
        public int DevType { get; set; }
        public string DevJsonData { get; set; }
        public int MediaSvrPort { get; set; }
        public int MainWindowHandle { get; set; }

        /// <summary>
        /// 参数表版本，默认为0
        /// </summary>
        public int ParamVer { get; set; }

        /// <summary>
        /// 安全设置参数表版本，默认为0
        /// </summary>
        public int SecuritySetNewParamVer { get; set; }

        /// <summary>
        /// 摄像头颜色参数版本，默认为0
        /// </summary>
        public int CameraColorSetParamVer { get; set; }

        /// <summary>
        /// 主码流及辅码流编码参数版本，默认为0
        /// </summary>
        public int SubEncParamVer { get; set; }

        /// <summary>
        /// 主码流编码参数版本，默认为0
        /// </summary>
        public int MainSEncParamVer { get; set; }

        /// <summary>
        /// 镜像码流编码参数版本，默认为0
        /// </summary>
        public int MirrorEncParamVer { get; set; }

        /// <summary>
        /// ADAS参数版本，默认为0
        /// </summary>
        public int AdasParamVer { get; set; }

        /// <summary>
        /// DSM参数版本，默认为0
        /// </summary>
        public int DsmParamVer { get; set; }

        /// <summary>
        /// 录像设置版本，默认0
        /// </summary>
        public int RecordSetParamVer { get; set; }

        /// <summary>
        /// 所有参数表内容数据
        /// </summary>
        public string AllParamSetFileStr { get; set; }

        /// <summary>
        /// 传感器设置参数表版本，默认为0
        /// </summary>
        public int SensorSetParamVer { get; set; }

        /// <summary>
        /// Default IO port count. AlarmLinkModel builds its IO items from the config text, not from
        /// this value.
        /// </summary>
        public int IoNum { get; set; } = 4;

        /// <summary>
        /// Ai设置参数表版本，默认为0
        /// </summary>
        public int AISetParamVer { get; set; }

        /// <summary>
        /// 硬件版本号
        /// </summary>
        public string HardWareVer { get; set; }

        /// <summary>
        /// 其他设置参数表版本，默认0
        /// </summary>
        public int OtherSetParamVer { get; set; }

        /// <summary>
        /// 屏幕巡航参数表版本
        /// </summary>
        public int CruiseSetParamVer { get; set; }
        public string LocalAddr { get; set; }

        /// <summary>
        /// MAC地址
        /// </summary>
        public string MacAddr { get; set; }

        /// <summary>
        /// PC端登录用户名
        /// </summary>
        public string PcLoginUsrName { get; set; }

        public int UiTheme { get; set; } = 1;

        /// <summary>
        /// Both channel limits default to 8 until set otherwise.
        /// </summary>
        public int MaxChnNum { get; set; } = 8;

        public int MaxChnNumAHD { get; set; } = 8;
    }
}
