namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 所有基于XML配置的页面
    /// </summary>
    public static class XmlCode
    {
        /// <summary>
        /// 前台(主页 或 友好主页)
        /// </summary>
        public const string Front = "front";

        /// <summary>
        /// 监控
        /// </summary>
        public const string Monitor = "monitor";

        /// <summary>
        /// 视频
        /// </summary>
        public const string Video = "video";

        /// <summary>
        /// 轨迹
        /// </summary>
        public const string Track = "track";

        /// <summary>
        /// 录像
        /// </summary>
        public const string Record = "record";

        /// <summary>
        /// 调度
        /// </summary>
        public const string Order = "order";

        /// <summary>
        /// 分析
        /// </summary>
        public const string Analyse = "analyse";

        /// <summary>
        /// 法规
        /// </summary>
        public const string Regulation = "regulation";

        /// <summary>
        /// 报表
        /// </summary>
        public const string Report = "report";

        /// <summary>
        /// 配置
        /// </summary>
        public const string Config = "config";
    }
}
