namespace NewClientWpf.Modules.Device.ViewModel.Jt808 {
    /// <summary>
    /// 808VDR文件类型
    /// </summary>
    public static class VdrFileType
    {
        /// <summary>
        /// 行驶状态
        /// </summary>
        public const string DrivingStatus = "2100";
        /// <summary>
        /// 事故
        /// </summary>
        public const string Accident = "2200";
        /// <summary>
        /// 超时驾驶
        /// </summary>
        public const string OvertimeDriving = "2300";
        /// <summary>
        /// 驾驶员
        /// </summary>
        public const string DriverInfo = "2400";
        /// <summary>
        /// 日志
        /// </summary>
        public const string Log = "2500";
    }
}
