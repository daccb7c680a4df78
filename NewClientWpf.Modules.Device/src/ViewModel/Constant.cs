namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Server versions (AppGlobalData.AppVersion, 8yyMMdd) from which a feature is offered.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// First server release of 2023: the disks report their parallel recording state.
        /// </summary>
        public const int AppVersion2023 = 8230101;
    }
}
