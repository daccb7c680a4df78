namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Zero means success and any other value is a result detail.
    /// </summary>
    public static class UnlockResultType
    {
        /// <summary>
        /// 成功
        /// </summary>
        public const int Suc = 0;

        /// <summary>
        /// 失败
        /// </summary>
        public const int Failed = 1;

        /// <summary>
        /// 使用正确的动态密码
        /// </summary>
        public const int CorrectPwd = 2;

        /// <summary>
        /// 使用错误的动态密码
        /// </summary>
        public const int ErrorPwd = 3;

        /// <summary>
        /// 发送了报警信息通知平台
        /// </summary>
        public const int Alarm = 4;
    }
}
