namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Values 1 to 3 use the same numbers as HealthCode. Values 4 and above are extra report
    /// results.
    /// </summary>
    public static class HealthCodeReportResult
    {
        /// <summary>
        /// 绿色健康码
        /// </summary>
        public const int Normal = 1;

        /// <summary>
        /// 黄色健康码
        /// </summary>
        public const int Yellow = 2;

        /// <summary>
        /// 红色健康码
        /// </summary>
        public const int Red = 3;

        /// <summary>
        /// 超过24小时
        /// </summary>
        public const int MoreThan24Hours = 4;

        /// <summary>
        /// 超过48小时
        /// </summary>
        public const int MoreThan48Hours = 5;
        
        /// <summary>
        /// 超过72小时
        /// </summary>
        public const int MoreThan72Hours = 6;
        
        /// <summary>
        /// 体温异常
        /// </summary>
        public const int AbnormalBodyTemperature = 7;
        
        /// <summary>
        /// 阳性
        /// </summary>
        public const int Positive = 8;

        /// <summary>
        /// 失效的二维码
        /// </summary>
        public const int ExpiredQRCode = 9;
    }
}
