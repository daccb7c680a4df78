namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// These strings are XML codes and match by exact text, including case.
    /// </summary>
    public static class RegulationXmlCode
    {
        /// <summary>
        /// 紧急报警
        /// </summary>
        public const string EmergencyAlarm = "emergencyAlarm";

        /// <summary>
        /// 重点区域报警
        /// </summary>
        public const string KeyAreaAlarm = "keyAreaAlarm";

        /// <summary>
        /// 疲劳驾驶报警
        /// </summary>
        public const string FatigueDrivingAlarm = "fatigueDrivingAlarm";

        /// <summary>
        /// 超速报警
        /// </summary>
        public const string OverSpeedAlarm = "overspeedAlarm";

        /// <summary>
        /// 聚集报警
        /// </summary>
        public const string AggregationAlarm = "aggregationAlarm";

        /// <summary>
        /// 没开打表报警
        /// </summary>
        public const string NoTaxiMeterAlarm = "noTaxiMeterAlarm";

        /// <summary>
        /// 出城管理报警
        /// </summary>
        public const string OutTownManagementAlarm = "outTownManagementAlarm";

        /// <summary>
        /// 服务质量投诉报警（站外问卷调查）
        /// </summary>
        public const string ServiceQualityComplainAlarm = "serviceQualityComplainAlarm";

        /// <summary>
        /// 服务质量评价报警（站内）
        /// </summary>
        public const string ServiceRatingAlarm = "serviceRatingAlarm";
    }
}
