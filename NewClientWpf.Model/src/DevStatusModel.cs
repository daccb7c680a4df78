/*
 * Groups a device's status report: general device info, WLAN and Wi-Fi state, a list of disks, and
 * several integer counters. These classes inherit no base class and call no Set helper; they are
 * plain property bags. The constructor creates empty nested objects and an empty disk list, so a
 * reader can fill or inspect DevInfo, WlanInfo, WifiInfo and DiskInfo without null checks. Reserve
 * is not created and stays null until it is assigned.
 */
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    ///     设备状态
    /// </summary>
    public class DevStatusModel
    {

        public DevStatusModel()
        {
            DevInfo = new GpsDevInfoModel();
            WlanInfo=new GpsWlanStatusModel();  
            WifiInfo=new GpsWifiStatusModel();
            DiskInfo=new List<GpsDiskInfoModel>();
        }

        public GpsDevInfoModel DevInfo { get; set; }
        public GpsWlanStatusModel WlanInfo { get; set; }
        public GpsWifiStatusModel WifiInfo { get; set; }

        /// <summary>
        /// Holds one entry per disk. Its count is not tied to DevInfo.DiskNum, so the two can
        /// differ unless the code that fills them keeps them in line.
        /// </summary>
        public List<GpsDiskInfoModel> DiskInfo { get; set; }

        public int VideoLost { get; set; }
        public int Record { get; set; }
        public int VideoTran { get; set; }

        public int L3GFlow { get; set; }
        public int L4GFlow { get; set; }
        public int[] Reserve { get; set; }
    }

    public class GpsDevInfoModel
    {
        public string Version { get; set; }
        public string SerialNumber { get; set; }
        public string DevIdNo { get; set; }

        public int DevType { get; set; }
        public int FactoryType { get; set; }
        public int FactoryDevType { get; set; }
        public int DiskNum { get; set; }
        public int ChNum { get; set; }
        public int ProtocolType { get; set; }
        public uint AudioCodec { get; set; }
        public uint DiskType { get; set; }
        public string PlateNumber { get; set; }
        public uint PlateUnicode { get; set; }
        public uint PlateColor { get; set; }

        public bool TimeZoneValid { get; set; }

        public uint TimeZone { get; set; }
    }

    public class GpsWlanStatusModel
    {
        /// <summary>
        /// WLAN是否可用  1：可用,0: 不可用
        /// </summary>
        public int WLanActive { get; set; }
        /// <summary>
        /// 1：Craddle,2:IPC，3：WITEK WS761, 如果该字段和Craddle设置返回不一致，显示Craddle
        /// </summary>
        public int WLanType { get; set; }
        /// <summary>
        /// 附近WIFI数目,4G终端验证通过后释放该功能
        /// </summary>
        public int WLanQuantity { get; set; }
        /// <summary>
        /// WLAN地址
        /// </summary>
        public string WLanAddr { get; set; }
    }

    public class GpsWifiStatusModel
    {
        /// <summary>
        /// WIFI是否可用  1：可用,0: 不可用
        /// </summary>
        public int WifiActive { get; set; }
        /// <summary>
        /// 当前接入WIFI的AP名称
        /// </summary>
        public string WifiAP { get; set; }
        /// <summary>
        /// 附近WIFI数目
        /// </summary>
        public int WifiQuantity { get; set; }
        /// <summary>
        /// WIFI地址
        /// </summary>
        public string WifiAddr { get; set; }
    }

    /// <summary>
    /// Both volumes are in MB, and used space is AllVolume minus LeftVolume: for example, 500000
    /// total and 120000 left gives 380000 MB used. AllVolume is unsigned and LeftVolume is signed,
    /// so convert one of them before combining the two.
    /// </summary>
    public class GpsDiskInfoModel
    {
        /// <summary>
        /// 总容量(MB)
        /// </summary>
        public uint AllVolume { get; set; }
        /// <summary>
        /// 硬盘类型:具体看定义
        /// </summary>
        public uint DiskType { get; set; }
        /// <summary>
        /// 剩余量(MB)
        /// </summary>
        public int LeftVolume { get; set; }
    }

}
