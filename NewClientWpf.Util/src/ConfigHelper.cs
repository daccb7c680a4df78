using System;
using System.Configuration;

namespace NewClientWpf.Util
{
    /// <summary>
    /// The appSettings of the client's .config file, by the keys below, and the folder of the
    /// per-user configuration (recording control, disk management).
    /// </summary>
    public static class ConfigHelper
    {
        public const string CustomType = "CustomType";
        public const string AMAP_Key = "AMAP_Key";
        public const string DownRecToGrec = "DownRecToGrec";
        public const string NotRefreshOnline = "NotRefreshOnline";
        public const string RecordDownInAdvanceSec = "RecordDownInAdvanceSec";
        public const string UseClientAddressrResolution = "UseClientAddressrResolution";

        /// <summary>
        /// The per-user folder under ConfigDirPath.
        /// </summary>
        public const string ConfigDirName = "cmsv6";

        /// <summary>
        /// The application data folder of the Windows user.
        /// </summary>
        public static string ConfigDirPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// The disk letter recordings go to, set at sign-in from the disk configuration.
        /// </summary>
        public static string DefRecDisk { get; set; } = GetAppConfig("DefRecDisk") ?? string.Empty;

        /// <summary>
        /// Megabytes a recording disk keeps free ("ReserveSpace", 1024 when not set).
        /// </summary>
        public static long ReserveSpace => long.TryParse(GetAppConfig("ReserveSpace"), out var mb) ? mb : 1024;

        /// <summary>
        /// The value of the appSettings key, or null.
        /// </summary>
        public static string GetAppConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
