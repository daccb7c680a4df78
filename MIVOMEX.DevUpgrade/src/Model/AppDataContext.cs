namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// Session and device data of the upgrade tool, filled once from the command line in App and
    /// shared through the container. Plain properties with no change notification.
    /// </summary>
    public class AppDataContext
    {
        public int UiTheme { get; set; } = 1;
        public string Lang { get; set; } = "en-US";
        public string LoginSvrIp { get; set; }
        public ushort LoginPort { get; set; }
        public string Session { get; set; }
        public string DevId { get; set; }
        public string DevName { get; set; }
        public string DevJsonData { get; set; }
        public string LocalAddr { get; set; }
        public string MacAddr { get; set; }
        public string PcLoginUsrName { get; set; }

        /// <summary>
        /// 1 opens the online upgrade window, anything else the offline one.
        /// </summary>
        public int UpgradeType { get; set; }

        /// <summary>
        /// Platform version of the launching client, e.g. 8230104; features are gated on it.
        /// </summary>
        public int AppVersion { get; set; }
    }
}
