/*
 * Defines value types laid out to match fixed-size native records. Some are GPS device, vehicle,
 * alarm and user data and others are server and query parameters; they carry no behaviour. Each
 * struct's size and field offsets come from field order, the MarshalAs sizes and any StructLayout
 * packing, so reordering or resizing a field changes every offset after it. A separate static
 * class holds integer codes that select a kind of app-info extra data.
 */
namespace MIVOMEX.Entity
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The four codes, 1 through 4, are distinct, so a stored code maps back to exactly one
    /// constant.
    /// </summary>
    public static class GpsAppInfoExtraInfoType
    {
        public const int GPS_APPINFO_WEBSOCKET_ADDRESS = 1;
        public const int GPS_APPINFO_LOGIN_SERVER_INFO = 2;
        public const int GPS_APPINFO_ADDRESS_SERVER_INFO = 3;
        public const int GPS_APPINFO_NEW_USER_SYSTEM = 4;
    }

    public struct GPSVehicleAlarm_S
    {
        /// <summary>
        /// The identifier is stored inline as 0x20 = 32 raw bytes. When the struct is marshaled to
        /// native memory, the array must have exactly that length, or the marshaler throws instead
        /// of padding.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szDevIDNO;
        public GPSAlarmInfo_S Alarm;
    }
    public struct GPSVehicleStateAlarmParam_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] nParam;
    }
  
    public struct GPSVehicleStateExDataAlarm_S
    {
        public int nAlarmFlag;
        /// <summary>
        /// The 0x10 = 16 nested entries of four ints each give 64 ints, or 256 bytes, stored inline
        /// after the flag.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x10)]
        public GPSVehicleStateAlarmParam_S[] ArmParam;
    }
    public struct GPSVehicleStateExData_S
    {
        /// <summary>
        /// ByValTStr reserves 0x20 characters inline, and one of them is taken by the terminator. A
        /// longer managed string is cut to 31 characters when it is marshaled out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x20)]
        public string szDevIDNO;
        public GPSTime_S Time;
        public int nDataType;
        /// <summary>
        /// The payload text buffer is 0x200 = 512 characters, so at most 511 characters of it
        /// survive marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x200)]
        public string cData;
    }

    public struct GPSVehicleState_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szDevIDNO;
        public GPSVehicleGps_S Gps;
    }
    public struct GPSVehicleStatus_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x20)]
        public string szDevIDNO;
        public int bOnline;
        public int nNetworkType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x20)]
        public string szNetworkName;
    }
    public struct GPSVehicleTrack_S
    {
        public int nType;
        public GPSVehicleAlarm_S Alarm;
    }
    public struct GPSVideoColor_S
    {
        public int nExposure;
        public int nBrightness;
        public int nConstract;
        public int nHue;
        /// <summary>
        /// After the four ints, which take 16 bytes, the two bytes and the 2-byte reserve fill out
        /// 20 bytes with no implicit padding.
        /// </summary>
        public byte nSaturate;
        public byte clsNewDevice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] cReserved;
    }
 
    public struct GPSWLanStatus_S
    {
        public int nWLanActive;
        public int nWLanType;
        public int nWLanQuantity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szWLanAddr;
    }
    public struct GPSWifiStatus_S
    {
        public int nWifiActive;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szWifiAP;
        public int nWifiQuantity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szWifiAddr;
    }
  
    /// <summary>
    /// With explicit layout, the single field at offset 0 makes this wrapper share its memory and
    /// size with the nested info struct.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct MDVRInfo
    {
        [FieldOffset(0)]
        public GPSMDVRInfo_S gDVRInfo;
    }
    /// <summary>
    /// Pack = 1 removes alignment padding, so the struct is 8 + 8 + pointer size: 20 bytes in a
    /// 32-bit process and 24 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QueryLonLatInfo_S
    {
            public double Longitude;
            public double Latitude;
            public IntPtr ParamData;
    }
    public struct StorageSpaceWarningReq
    {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string SzServerName;
            public uint FreeMb;
            public uint TotalMb;
            public ushort WarningRatio;
            /// <summary>
            /// With the default Ansi character set, this char is marshaled as a single byte, not as
            /// two.
            /// </summary>
            public Char Disk;
    }
    public struct StudentInfo_S
    {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szCarNum;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szName;
            public int nStudySection;
            public int nGrade;
            public int nClass;
            /// <summary>
            /// These private readonly contacts still take up space in the marshaled layout between
            /// nClass and szEmail. Removing them would shift every later offset.
            /// </summary>
            private readonly ContactInfo_S Contact1;
            private readonly ContactInfo_S Contact2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x40)]
            public string szEmail;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x100)]
            public string szAddress;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x100)]
            public string szRemark;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x100)]
            public byte[] szReserve;
    }
    
    public struct UserBasicInfo_S
    {
        public int nUserID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x20)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        public byte[] szReserve;
    }
    public struct UserMapConfig_S
    {
            public int nMapType;
            public int nLongitude;
            public int nLatitude;
            public int nZoom;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x80)]
            public byte[] szReserve;
    }
    public struct UserPrivilege_S
    {
            public int nUserType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x400)]
            public byte[] szPrivilege;
    }
  
  
    /// <summary>
    /// Pack = 1 puts Gps directly after the two 32-byte identifiers at offset 64, and puts
    /// nLichengCount right after the one-byte drift flag without aligning it to 4 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VehicleTrack_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevNO;
                                                                
        public GPSVehicleGps_S Gps;

        public byte bDriftGPS;

        public uint nLichengCount;
        /// <summary>
        /// The 16 trailing reserve bytes keep the record's total size fixed.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] nReserve;
    }
}
