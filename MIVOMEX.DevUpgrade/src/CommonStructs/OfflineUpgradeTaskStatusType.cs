namespace MIVOMEX.DevUpgrade.CommonStructs
{
    /// <summary>
    /// 任务状态类型
    /// </summary>
    public static class OfflineUpgradeTaskStatusType
    {
        /// <summary>
        /// 全部
        /// </summary>
        public const int All = -1;
        /// <summary>
        /// 升级文件不匹配
        /// </summary>
        public const int UpFileNotMatch = -1;
        /// <summary>
        /// 未执行
        /// </summary>
        public const int NotExec = 0;
        /// <summary>
        /// 执行中
        /// </summary>
        public const int Executing = 1;
        /// <summary>
        /// 执行完成
        /// </summary>
        public const int Finish = 2;
        /// <summary>
        /// 执行失败
        /// </summary>
        public const int Failed = 3;
    }
}
