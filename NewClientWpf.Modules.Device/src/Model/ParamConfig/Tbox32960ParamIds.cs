namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Uses the same numbering as the 17691 IDs for channels 1 and 2 and part of channel 3.
    /// </summary>
    public static class Tbox32960ParamIds
    {
            public const int Ch1Enable            = 0x01;  // 通道1使能
            public const int Ch1Ip                = 0x02;  // 通道1 IP
            public const int Ch1Port              = 0x03;  // 通道1 端口
            public const int Ch1DataUploadFreq    = 0x04;  // 通道1 数据上传频率（秒）
            public const int Ch1SecretKey         = 0x05;  // 通道1 密钥
            public const int Ch1Protocol          = 0x06;  // 通道1 协议类型（国标/湖南）

            public const int Ch2Enable            = 0x07;  // 通道2使能
            public const int Ch2Ip                = 0x08;  // 通道2 IP
            public const int Ch2Port              = 0x09;  // 通道2 端口
            public const int Ch2DataUploadFreq    = 0x0A;  // 通道2 数据上传频率（秒）
            public const int Ch2SecretKey         = 0x0B;  // 通道2 密钥
            public const int Ch2Protocol          = 0x0C;  // 通道2 协议类型（国标/湖南）

            public const int Ch3Enable            = 0x0D;  // 通道3使能
            public const int Ch3Ip                = 0x0E;  // 通道3 IP
            public const int Ch3Port              = 0x0F;  // 通道3 端口
            public const int Ch3DataUploadFreq    = 0x10;  // 通道3 数据上传频率（秒）
    }
}
