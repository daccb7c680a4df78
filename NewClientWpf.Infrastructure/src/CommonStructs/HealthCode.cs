namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Colour codes start at 1, so 0 is not a valid code.
    /// </summary>
    public static class HealthCode
    {
        /// <summary>
        /// 绿色健康码
        /// </summary>
        public const int Green = 1;

        /// <summary>
        /// 黄色健康码
        /// </summary>
        public const int Yellow = 2;

        /// <summary>
        /// 红色健康码
        /// </summary>
        public const int Red = 3;

    }
}
