namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 0 means no card information at all, which is different from PullOut.
    /// </summary>
    public static class IcCardStatus
    {
        /// <summary>
        /// 没有IC 卡信息
        /// </summary>
        public const int None = 0;
        /// <summary>
        /// 插卡
        /// </summary>
        public const int Insert = 1;
        /// <summary>
        /// 拔卡
        /// </summary>
        public const int PullOut = 2;
    }
}
