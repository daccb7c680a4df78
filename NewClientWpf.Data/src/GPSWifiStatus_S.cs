using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSWifiStatus_S
    {
        public int nWifiActive;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szWifiAP;
        public int nWifiQuantity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szWifiAddr;
    }
}
