using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// The device record of the client: as GPSDEVDevInfoEx_S, 724 bytes, with the due date of the
    /// payment period taken from the head of the reserve, right after uiPayBegin.
    /// </summary>
    public struct GPSDEVDevInfo_S
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szIDNO;
        public Int32 nType;
        public byte ucChanNum;
        public byte ucIoInNum;
        public byte ucTempSensorNum;
        public byte ucIcon;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 192)]
        public byte[] szChnName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szIoInExtent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szIoInName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szTempSensorName;
        public Int32 nGroup;
        public Int32 nOnline;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szSIMCard;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szVehiColor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szVehiBand;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szVehiType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szVehiUse;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szVehiCampany;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szDriverName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szDriverTele;
        public uint uiModule;
        public byte cPayEnable;
        public byte cPayPeriod;
        public byte cPayMonth;
        public byte cPayDelayDay;
        public uint uiPayBegin;
        public uint due_date;
        public byte SecurityProtocolType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 47)]
        public byte[] szReserve;
    }
}
