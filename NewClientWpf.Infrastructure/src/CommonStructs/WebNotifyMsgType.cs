namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// web主动通知类型
    /// </summary>
    public static class WebNotifyMsgType
    {
        /// <summary>
        /// 设备信息更新
        /// </summary>
        public const int WEB_NOTIFY_MSG_DEVICE_INFO_CHANGE = 0x07;
        /// <summary>
        /// 设备分组变化
        /// </summary>
        public const int WEB_NOTIFY_MSG_DEVGROUP_CHANGE = 0x0203;
        /// <summary>
        /// 文本信息变化（线路信息、号码多媒体...）
        /// </summary>
        public const int WEB_NOTIFY_MSG_TEXT_CHANGE = 0x0205;
        /// <summary>
        /// 地图标注点变化
        /// </summary>
        public const int WEB_NOTIFY_MSG_MAP_MARKER_CHANGE = 0x13;
        /// <summary>
        /// 外设变化
        /// </summary>
        public const int WEB_NOTIFY_MSG_PERIPHERAL_CHANGE = 0x0213;
        /// <summary>
        /// 账户变化
        /// </summary>
        public const int WEB_NOTIFY_MSG_USER_CHANGE = 0x0232;
        /// <summary>
        /// 分组变化
        /// </summary>
        public const int WEB_NOTIFY_MSG_ACCOUNTCOMPANYGROUP_CHANGE = 0x0233;
        /// <summary>
        /// 速度单位更新
        /// </summary>
        public const int WEB_NOTIFY_MSG_NOTICE_CHANGE_SPEEDUNITS = 0x0301;

    }
}
