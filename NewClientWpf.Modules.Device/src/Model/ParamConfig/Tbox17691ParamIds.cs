namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// These are parameter IDs exchanged with the device. Each channel uses six consecutive IDs:
    /// channel n starts at 0x01 + 6*(n-1), so channel 3 starts at 0x0D. Changing a value breaks
    /// compatibility with the device.
    /// </summary>
    public static class Tbox17691ParamIds
    {
            public const int Ch1Enable            = 0x01; // 通道1使能
            public const int Ch1Ip                = 0x02; // 通道1 IP
            public const int Ch1Port              = 0x03; // 通道1 端口
            public const int Ch1DataUploadFreq    = 0x04; // 通道1 数据上传频率（秒）
            public const int Ch1SecretKey         = 0x05; // 通道1 密钥
            public const int Ch1Protocol          = 0x06; // 通道1 协议类型（国标/湖南）

            public const int Ch2Enable            = 0x07; // 通道2使能
            public const int Ch2Ip                = 0x08; // 通道2 IP
            public const int Ch2Port              = 0x09; // 通道2 端口
            public const int Ch2DataUploadFreq    = 0x0A; // 通道2 数据上传频率（秒）
            public const int Ch2SecretKey         = 0x0B; // 通道2 密钥
            public const int Ch2Protocol          = 0x0C; // 通道2 协议类型（国标/湖南）

            public const int Ch3Enable            = 0x0D; // 通道3使能
            public const int Ch3Ip                = 0x0E; // 通道3 IP
            public const int Ch3Port              = 0x0F; // 通道3 端口
            public const int Ch3DataUploadFreq    = 0x10; // 通道3 数据上传频率（秒）
            public const int Ch3SecretKey         = 0x11; // 通道3 密钥
            public const int Ch3Protocol          = 0x12; // 通道3 协议类型（国标/湖南）

            public const int Ch4Enable            = 0x13; // 通道4使能
            public const int Ch4Ip                = 0x14; // 通道4 IP
            public const int Ch4Port              = 0x15; // 通道4 端口
            public const int Ch4DataUploadFreq    = 0x16; // 通道4 数据上传频率（秒）
            public const int Ch4SecretKey         = 0x17; // 通道4 密钥
            public const int Ch4Protocol          = 0x18; // 通道4 协议类型（国标/湖南）

            public const int ChTxjEnable          = 0x19; // TxJ 通道使能
            public const int LockVehiEnable       = 0x1A; // 锁车使能

            public const int VinCode              = 0x1B; // VIN 码
            public const int Sim                  = 0x1C; // Sim
            public const int Iccid                = 0x1D; // ICCID
            public const int DevId                = 0x1E; // 设备ID
            public const int SoftVer              = 0x1F; // 软件版本

            /// <summary>
            /// Command IDs start at 0xF001, kept clear of the configuration parameter range.
            /// </summary>
            public const int Reset                = 0xf001; // 重启
            public const int ShutDown             = 0xf002; // 关机
            public const int Sleep                = 0xf003; // 休眠
            public const int Default              = 0xf004; // 恢复出厂设置
    }
}
