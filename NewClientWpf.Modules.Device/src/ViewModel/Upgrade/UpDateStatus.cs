namespace NewClientWpf.Modules.Device.ViewModel.Upgrade
{
    /// <summary>
    /// 升级状态枚举
    /// </summary>
    public enum UpDateStatus
    {
        /// <summary>
        /// 升级中
        /// </summary>
        Progress = 1,
        /// <summary>
        /// 升级失败
        /// </summary>
        Fail = 2,
        /// <summary>
        /// 升级成功
        /// </summary>
        Success = 3,
    }
}
