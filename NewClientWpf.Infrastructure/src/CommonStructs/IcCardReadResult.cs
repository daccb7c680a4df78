namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// 0 is success and every non-zero value is a failure reason.
    /// </summary>
    public static class IcCardReadResult
    {
        /// <summary>
        /// 读卡成功
        /// </summary>
        public const int Success = 0;

        /// <summary>
        /// 身份验证失败
        /// </summary>
        public const int AuthenticationFailure = 1;

        /// <summary>
        /// 卡被锁定
        /// </summary>
        public const int CardLocked = 2;

        /// <summary>
        /// 拔卡
        /// </summary>
        public const int CardPulledOut = 3;

        /// <summary>
        /// 数据校验错误
        /// </summary>
        public const int DataValidationError = 4;
    }
}
