using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct GPSDevSubInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] szIPCModelNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] szIPCSoftwareVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public byte[] szIPCHardwareVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szChipFirmwareVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szTerminalModel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szComunicationModule;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szRomVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] szAndroidApkVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
        public ushort usStructSize;
        /// <summary>GPS report interval in seconds; 0 when the device does not report it.</summary>
        public int gpsInterval;
    }
}
