namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// All (-1) serves only as a query filter for every state. Real task states run from 0 to 11.
    /// </summary>
    public static class WifiDownloadTaskStateType
    {
        /// <summary>
        /// 所有
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 未完成
        /// </summary>
        public const int NotCompleted = 0;
        /// <summary>
        /// 完成
        /// </summary>
        public const int Completed = 1;
        /// <summary>
        /// 失败
        /// </summary>
        public const int Failed = 2;
        /// <summary>
        /// 排队
        /// </summary>
        public const int Queuing = 3;
        /// <summary>
        /// 删除
        /// </summary>
        public const int Deleted = 4;
        /// <summary>
        /// 下载中
        /// </summary>
        public const int Downloading = 5;
        /// <summary>
        /// 错误重发过多
        /// </summary>
        public const int ErrorCountLimit = 6;
        /// <summary>
        /// 取消
        /// </summary>
        public const int Cancel = 7;
        /// <summary>
        /// 搜索录像中
        /// </summary>
        public const int Searching = 8;
        /// <summary>
        /// 搜索录像已完成
        /// </summary>
        public const int SearchSuc = 9;
        /// <summary>
        /// 搜索录像失败
        /// </summary>
        public const int SearchFailed = 10;
        /// <summary>
        /// 搜索录像为空
        /// </summary>
        public const int SearchEmpty = 11;
    }
}
