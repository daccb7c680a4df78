namespace NewClientWpf.Util
{
    /// <summary>
    /// 语音播报的播报类型
    /// </summary>
    public enum SoundType
    {
        /// <summary>
        /// 告警
        /// </summary>
        Alarm,

        /// <summary>
        /// 设备上线
        /// </summary>
        DevOnLine,

        /// <summary>
        /// 设备离线
        /// </summary>
        DevOffLine,

        /// <summary>
        /// 异常掉线
        /// </summary>
        ExceptionOffLine,

        /// <summary>
        /// 主链路连接
        /// </summary>
        MainLinkConnection,

        /// <summary>
        /// 主链路断开
        /// </summary>
        MainLinkDiscon,

        /// <summary>
        /// 视频链路连接
        /// </summary>
        ViceLinkConnection,

        /// <summary>
        /// 视频断开
        /// </summary>
        ViceLinkDiscon
    }
}
