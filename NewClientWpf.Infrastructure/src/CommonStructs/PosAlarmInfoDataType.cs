namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Tells which kind of data a position alarm record carries.
    /// </summary>
    public static class PosAlarmInfoDataType
    {
        /// <summary>
        /// 附加位置信息
        /// </summary>
        public const int AttachedPosInfo = 1;

        /// <summary>
        /// 车辆被剔除
        /// </summary>
        public const int VehiRemovalAlarm = 2;

        /// <summary>
        /// T15附件状态信息
        /// </summary>
        public const int T15State = 3;
    }
}
