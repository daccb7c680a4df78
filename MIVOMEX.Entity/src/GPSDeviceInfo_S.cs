using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// The device part of a device status record: number, firmware version, serial number, type,
    /// channel and disk counts, protocol and factory types, plate and time zone.
    /// </summary>
    public struct GPSDeviceInfo_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] sVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] sSerialNumber;
        public short sDevType;
        public byte cChanNum;
        public byte cDiskNum;
        public byte cDiskType;
        public byte cAudioCodec;
        public byte cProtocol;
        public byte cFactoryType;
        public byte cFactoryDevType;
        public byte cPlateColor;
        public byte cPlateUnicode;
        public byte bTimeZoneValid;
        public byte cTimeZone;
        public byte cReserve;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] cPlateNumber;
    }
}
