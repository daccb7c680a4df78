namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Admin is 0, so a field that defaults to 0 reads as an administrator.
    /// </summary>
    public static class UserLevel
    {
        /// <summary>
        /// 管理员
        /// </summary>
        public const int Admin = 0;

        /// <summary>
        /// 非管理员用户
        /// </summary>
        public const int NotAdmin = 1;
    }
}
