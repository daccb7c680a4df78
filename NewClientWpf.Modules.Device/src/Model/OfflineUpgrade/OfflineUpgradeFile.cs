namespace NewClientWpf.Modules.Device.Model.OfflineUpgrade
{
    /// <summary>
    /// One package entry in an offline upgrade listing.
    /// </summary>
    public class OfflineUpgradeFile
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public string FileID { get; set; }

        /// <summary>
        /// 文件类型(1差分升级包,2 完全升级包)
        /// </summary>
        public int FileType { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 升级文件
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string VersionNum { get; set; }

        /// <summary>
        /// Kept as text; no date parsing is done here.
        /// </summary>
        public string UploadTime { get; set; }

        /// <summary>
        /// 升级类型（1ADAS升级,2定位升级,3为远程升级,4客户H2升级程序）
        /// </summary>
        public string UpgradeType { get; set; }
    }
}
