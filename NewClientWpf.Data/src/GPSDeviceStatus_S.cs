using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSDeviceStatus_S
    {
        public GPSDeviceInfo_S DevInfo;
        public GPSWLanStatus_S WLanInfo;
        public GPSWifiStatus_S WifiInfo;
        /// <summary>
        /// Always 8 disk entries inline. Unused slots still take space and come back zeroed or
        /// unspecified.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public GPSDiskInfo_S[] DiskInfo;
        /// <summary>
        /// One bit per channel, with bit n for channel n. Only 8 channels are described, so bits 8
        /// and above carry no channel here.
        /// </summary>
        public int nVideoLost;  //8路通道bit位
        public int nRecord; //8路通道bit位
        public int nVideoTran; //8路通道bit位
        public int l3GFlow;
        public int l4GFlow;
        //----2020-11-4增加, 10位表示任务编号,22位标识状态变化---
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.I4)]
        public int[] nReserve;
    }
}
