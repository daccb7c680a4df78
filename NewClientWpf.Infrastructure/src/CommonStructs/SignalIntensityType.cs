namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Values 0 to 5 are strength levels; 6 and 7 are module states, not strengths.
    /// </summary>
    public static class SignalIntensityType
    {
        /// <summary>
        /// 弱
        /// </summary>
        public const int WEAK_SIGNAL = 0;

        /// <summary>
        /// 弱弱
        /// </summary>
        public const int WEAK_WEAK_SIGNAL = 1;

        /// <summary>
        /// 如果为3G网络，使用此图标信号质量为差; 如果为4G网络，使用此图标信号质量为较差
        /// </summary>
        public const int POOR_SIGNAL = 2;

        /// <summary>
        /// 如果为3G网络，使用此图标信号质量为中等; 如果为4G网络，使用此图标信号质量为中等
        /// </summary>
        public const int GENERAL_SIGNAL = 3;

        /// <summary>
        /// 如果为3G网络，使用此图标信号质量为良好; 如果为4G网络，使用此图标信号质量为好
        /// </summary>
        public const int GOOD_SIGNAL = 4;

        /// <summary>
        /// 如果为3G网络，使用此图标信号质量为高; 如果为4G网络，使用此图标信号质量为优
        /// </summary>
        public const int EXCELLENT_SIGNAL = 5;

        /// <summary>
        /// 当前设备未安装图传模块
        /// </summary>
        public const int MODULE_NOT_EXIST = 6;

        /// <summary>
        /// 图传模块关闭
        /// </summary>
        public const int MODULE_CLOSE = 7;
    }
}
