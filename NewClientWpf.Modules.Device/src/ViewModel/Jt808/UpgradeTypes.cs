namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    ///     设备升级类型
    /// </summary>
    public class UpgradeTypes
    {
        /// <summary>
        ///     终端
        /// </summary>
        public const int Terminal = 0;

        /// <summary>
        ///     IC读卡器
        /// </summary>
        public const int IcCardReader = 12;

        /// <summary>
        ///     GPS模块
        /// </summary>
        public const int GpsModule = 52;
    }
}
