using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSMDVRInfo_S
    {
        /// <summary>
        /// One bit per input, in the order given: A1 is the right turn signal, up to the highest
        /// six external outputs.
        /// </summary>
        public byte ucIoInNum;     //<A9、A8、A7、A6、A5、A4、A3、A2、A1>对应<最高6路IO外出口、acc、门、SOS、刹车、左转向、右转向>
        public byte ucTempSensorNum;
        /// <summary>
        /// 0 is large blue, 1 small yellow, 2 small black, 3 small white and 99 consulate.
        /// </summary>
        public byte ucPlateColor; //报警车牌类型 大蓝牌是 0，小黄牌是1，小黑牌是2，小白牌是3，领馆牌是99 lite
        public byte szRes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 192, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szChnName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = System.Runtime.InteropServices.UnmanagedType.I1)]
        public byte[] szIoInExtent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szIoInName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szTempSensorName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szVehiColor;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szVehiBand;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szVehiType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szVehiUse;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szVehiCampany;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szDriverName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szDriverTele;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = System.Runtime.InteropServices.UnmanagedType.U1)]
        public byte[] szSerialNumber;
        /// <summary>
        /// The two GPSTime_S records follow directly. Their size comes from GPSTime_S, not from
        /// this struct.
        /// </summary>
        public uint uDriverID;
        public GPSTime_S timeGPS;
        public GPSTime_S timeCard;
        public ushort usSpeed;
        public byte ucCarry;
        public byte ucDomancy;
        public byte ucOperate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 27)]
        public byte[] szReserve;
    }
}
