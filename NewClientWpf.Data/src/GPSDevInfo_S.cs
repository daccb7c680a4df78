using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// Pack = 1 removes all padding, so offsets are plain byte sums. nJingDu sits at 208, and
    /// mDVRInfo starts at 232 after two reserve bytes and due_date. Adding, removing or resizing
    /// any field ahead of mDVRInfo shifts it, and the native record will no longer line up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct GPSDevInfo_S
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szSIMCard;
        public int nDevType;
        public int nDevSubType;
        public int nGroup;
        public int nOnline;
        public uint uiModule;
        public byte ucChanNum;
        public byte ucIcon;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 94)]
        public byte[] strRemark;
        public byte cProtocol;
        public byte cAudioCodec;
        public byte cDiskType;
        public byte cFactoryType;
        public byte cFactoryDevType;
        public byte cRes;
        /// <summary>
        /// Expected range is 0 to 5.
        /// </summary>
        public byte GPSStatu; //表示GPS信号强度 0~ 5
        /// <summary>
        /// 0 means raw GPS coordinates and -1 means the position is ignored. Coordinates converted
        /// for a map type are to be turned back to 0 form before sending.
        /// </summary>
        public byte ucMapType;       //乘客机 0经纬度是GPS star510原始数据 ,,-1该数据将被忽略  (由地图类型转换的数据须按地图接口SDK标准换回0)
        /// <summary>
        /// Worked example: 120.5 degrees times 600000 is 72300000. Round rather than truncate when
        /// converting, and divide by 600000.0 to read it back.
        /// </summary>
        public int nJingDu;          //经度 WGS84标准+-180度 float数据*600000   协议接口统一*600000  传输取整四舍五入
        /// <summary>
        /// Same scale as nJingDu: -90 to +90 degrees maps to -54000000 to +54000000.
        /// </summary>
        public int nWeiDu;              //纬度 -90到+90
        public byte cPayEnable;
        public byte cPayPeriod;
        public byte cPayMonth;
        public byte cPayDelayDay;
        public uint uiPayBegin;
        public byte cDevStatus; //2023-7-14, 远程视频
        public byte SecurityProtocolType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] strReserve;
        public uint due_date;
        public MDVRInfo mDVRInfo;
    }
}
