namespace NewClientWpf.Infrastructure.CommonStructs
{
    public static class TrackXmlCode
    {
        /// <summary>
        /// 丢失属性
        /// </summary>
        public const string LostProperty = "lostProperty";

        /// <summary>
        /// 导出报警信息
        /// </summary>
        public const string ExportTrack = "exportTrack";

        /// <summary>
        /// 增加车线
        /// </summary>
        public const string AddLine = "addLine";
    }
}
