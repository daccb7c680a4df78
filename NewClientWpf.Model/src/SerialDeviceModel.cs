namespace NewClientWpf.Model
{
    /// <summary>
    /// All serial settings are kept as strings, so no numeric range is checked here. RequiredIp is
    /// the only non-string member.
    /// </summary>
    public class SerialDeviceModel
    {
        /// <summary>
        /// 设备Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 波特率
        /// </summary>
        public string Baudrate { get; set; }

        /// <summary>
        /// 串口名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 数据位数
        /// </summary>
        public string DataLen { get; set; }

        /// <summary>
        /// 奇偶校验
        /// </summary>
        public string Parity { get; set; }

        /// <summary>
        /// 停止位
        /// </summary>
        public string StopBit { get; set; }

        /// <summary>
        /// 流控制
        /// </summary>
        public string FlowCtrl { get; set; }

        public bool RequiredIp { get; set; }
    }
}
