/*
 * Declares plain value types whose field order and sizes mirror native structures, so they can be
 * copied to and from unmanaged memory through P/Invoke marshaling. Fixed text and blobs are inline
 * buffers: byte arrays marked ByValArray with a SizeConst, or strings marked ByValTStr, which the
 * marshaler copies in place rather than as pointers. Several types embed others, so a change to an
 * inner struct shifts every outer offset. Only GPSDevInfo_S and GPSDevSubInfo ask for one-byte
 * packing. The rest use the default sequential layout, where the marshaler pads each field to its
 * natural alignment.
 */
using System;
using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// With default alignment every int and uint here already falls on a 4-byte boundary, so no
    /// padding appears. The layout adds up to 724 bytes: 72 for the id, name and IDNO block, 4
    /// counters, 448 of channel and IO names, 8 for group and online, 128 for the eight 16-byte
    /// vehicle and driver fields, then 4 + 4 + 4 + 1 + 51.
    /// </summary>
    public struct GPSDEVDevInfoEx_S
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
        public byte SecurityProtocolType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] szReserve;


    }

    /// <summary>
    /// Holds exactly the same field list as GPSDEVDevInfoEx_S, so both marshal to the same 724-byte
    /// image and a buffer filled as one can be read as the other.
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
        public byte SecurityProtocolType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] szReserve;

    }

    /// <summary>
    /// Takes 104 bytes: a 4-byte id, a 32-byte name, a 4-byte nParent and a 64-byte remarks buffer.
    /// </summary>
    public struct GPSDEVGroup_S
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;
        public Int32 nParent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szRemarks;
    }

    /// <summary>
    /// Carries the same three values as GPSDEVUpgradeFile_S in a different order with a larger
    /// version buffer. This one is 136 bytes with the version last, the other 56 bytes with a
    /// 48-byte version first, so the two cannot be swapped for one another.
    /// </summary>
    public struct GPSDEVUpgradeFileEx_S
    {
        public int nDevType;
        public int nFileLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] szVersion;
    }

    public struct GPSDEVUpgradeFile_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] szVersion;
        public int nDevType;
        public int nFileLength;
    }

    /// <summary>
    /// Pack = 1 removes all padding, so offsets are plain running sums. nJingDu sits at byte 208,
    /// nWeiDu at 212, uiPayBegin at 220 and mDVRInfo starts at byte 232.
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
        public byte GPSStatu; //表示GPS信号强度 0~ 5
        public byte ucMapType;       //乘客机 0经纬度是GPS star510原始数据 ,,-1该数据将被忽略  (由地图类型转换的数据须按地图接口SDK标准换回0)
        /// <summary>
        /// With the 600000 scale stated on this line, ±180 degrees becomes ±108,000,000, which
        /// still fits an Int32 (limit about 2.147e9). For example, 113.5 degrees is stored as
        /// 68,100,000.
        /// </summary>
        public int nJingDu;          //经度 WGS84标准+-180度 float数据*600000   协议接口统一*600000  传输取整四舍五入
        public int nWeiDu;              //纬度 -90到+90
        public byte cPayEnable;
        public byte cPayPeriod;
        public byte cPayMonth;
        public byte cPayDelayDay;
        public uint uiPayBegin;
        public byte cDevStatus; //2023-7-14, 远程视频
        public byte SecurityProtocolType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] strReserve;
        /// <summary>
        /// Starts at byte offset 232, right after the six-byte strReserve. Any change above it
        /// moves this embedded struct.
        /// </summary>
        public MDVRInfo mDVRInfo;
    }

    /// <summary>
    /// This IDNO buffer is 40 bytes, while most other structs in this file use 32 for device IDNO
    /// fields. Values copied between them must be checked for length.
    /// </summary>
    public struct GPSDevOflTask_S
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szDevIDNO;
        public int nFileType;
        public int nFileID;
        public SYSTEMTIME dtCreate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserve;
    }

    /// <summary>
    /// Packed to one byte, the buffers sum to 1726 bytes (32 + 3×512 + 5×30 + 8). That puts
    /// usStructSize at offset 1726 and makes the whole layout 1728 bytes.
    /// </summary>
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
    }


    /// <summary>
    /// The ByValTStr id takes 32 bytes inline, so at most 31 characters survive marshaling and
    /// longer ids are cut. The struct is 48 bytes in all.
    /// </summary>
    public struct GPSDevTrackCountInfo_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String szDevIDNO;
        public int nGPSValid;
        public int nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
    };

    public struct	GPSDeviceIDNO_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDevIDNO;
    };

    /// <summary>
    /// DiskInfo is an inline array, so the managed array must hold exactly eight GPSDiskInfo_S
    /// entries before the struct is marshaled to native memory.
    /// </summary>
    public struct GPSDeviceStatus_S
    {
        public GPSDeviceInfo_S DevInfo;
        public GPSWLanStatus_S WLanInfo;
        public GPSWifiStatus_S WifiInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public GPSDiskInfo_S[] DiskInfo;
        public int nVideoLost;  //8路通道bit位
        public int nRecord; //8路通道bit位
        public int nVideoTran; //8路通道bit位
        public int l3GFlow;
        public int l4GFlow;
        //----2020-11-4增加, 10位表示任务编号,22位标识状态变化---
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.I4)]
        public int[] nReserve;
    }

    public struct GPSDispatchCommand_S
    {
        /// <summary>
        /// A GUID in its usual 36-character hyphenated text form fits in this 40-character buffer
        /// along with its terminating null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String szGuid;   //调度指令任务GUID
        public int nMapType;        //平台用户与设备的地图类型乘客机 0经纬度是GPS star510原始数据 ,,-1该数据将被忽略  (由地图类型转换的数据须按地图接口SDK标准换回0)
        public int nJingDu;         //平台调度点经度WGS84标准+-180度 float数据*600000   协议接口统一*600000
        public int nWeiDu;          //平台调度点纬度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szCommand;

    };

    public struct GPSDownFileInfo_S
    {
        public int nFileType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szParam; //为data回调数据的标识，与回调数据对应，取值范围：“alarm_pic_，status_pic_，event_pic_，alarm_video_"，"event_video_”
        public int nFileID; //文件ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szFile; //文件路径
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string szIP; //文件所在服务器地址
        /// <summary>
        /// usPort and usReserve together fill four bytes, so the 40-character szMd5 that follows
        /// starts on a 4-byte boundary. A 32-character hex MD5 string plus its null fits in it.
        /// </summary>
        public ushort usPort;	//文件所在服务器端口
        public ushort usReserve;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string szMd5; //文件md5
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserve;
    }

    /// <summary>
    /// No Pack is given, so the marshaler aligns the two ushort fields. Running sums reach offset
    /// 617 after szAddr, so a pad byte moves usTcpPort to 618. A second pad moves usTimeOutMin from
    /// 755 to 756, and the layout ends at 816 bytes. The native definition must use the same
    /// alignment for the fields to line up.
    /// </summary>
    public struct GPSFile2SvrJTDev_S
    {
        //在路径下载
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szFileName;
        public int nFileLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szMd5;
        public int nFileType;
        public byte nProtocol;
        public byte nFactoryType;
        public byte nDevType;
        public byte nDevSubType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 116)]
        public byte[] szParam;//乘客机升级中使用后，被保存固件信息到设备记忆
        /// <summary>
        /// Despite its name this is one byte, not a string buffer, so it holds a single code value.
        /// </summary>
        public byte szModel;  //版本类型，当固件为Bsp时将此值设为c1-c5
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128, ArraySubType = UnmanagedType.U1)]
        public byte[] szUrl;    //自定义字符串，此处作为升级镜像路径
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.U1)]
        public byte[] szDailName;     //拨号接入点
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.U1)]
        public byte[] szDailUserName; //拨号用户名
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.U1)]
        public byte[] szDailPassword; //拨号用密码
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64, ArraySubType = UnmanagedType.U1)]
        public byte[] szAddr;      //主备服务器地址
        /// <summary>
        /// Begins at byte 618 after one padding byte, and usUdpPort follows at 620.
        /// </summary>
        public ushort usTcpPort;     //主备服务器TCP端口
        public ushort usUdpPort;     //主备服务器UDP端口
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] szProducerId; //使用Rom系统/升级产测机时，设置该参数可指定芯片类型，例如"TD","ZW","MI","TC","VT","JP","GD","ZX","RK","CS" 
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szRomVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szSoftVersion;
        /// <summary>
        /// Lands at offset 756 once a padding byte follows the 64-byte szSoftVersion. cReserved
        /// then runs from 758 to 814.
        /// </summary>
        public ushort usTimeOutMin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
        public byte[] cReserved;//56
    }

    /// <summary>
    /// Under the default Ansi character set each char field marshals as one byte. nProtocol,
    /// nFactoryType, nDevType and nDevSubType therefore fill four bytes at offset 112, szParam runs
    /// from 116, and the struct totals 232 bytes.
    /// </summary>
    public struct GPSFile2SvrMD5Ex_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szFileName;
        public int nFileLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szMd5;
        public int nFileType;
        /// <summary>
        /// These three chars are private and readonly with no constructor to set them, so managed
        /// code can only read what marshaling from native memory placed there.
        /// </summary>
        private readonly char nProtocol;
        private readonly char nFactoryType;
        private readonly char nDevType;
        public byte nDevSubType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 116)]
        public byte[] szParam;//乘客机升级中使用后，被保存固件信息到设备记忆

    };

    public struct GPSFile_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 244)]
        public byte[] szFile;
        public int nFileOffset;
        public int nChnMask;
        public int nAlarmInfo;
        public int nYear;
        public int nMonth;
        public int nDay;
        public int uiBegintime;
        public int uiEndtime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        public int nChn;
        public int nFileLen;
        public int nFileType;
        public int nLocation;
        public int nSvrID;
    };


    public struct GPSLngLat_S
    {
        /// <summary>
        /// A float keeps about seven significant digits. Near 113 degrees its step is about 7.6e-6
        /// degrees, a little under a metre, so coordinates stored here are coarser than the scaled
        /// integers used elsewhere.
        /// </summary>
        public float Lng; //经度float类型, 避免当前平台用户或设备经纬度为空的问题，此时把它赋值0会与正确点0.0 0.0同时出现在地图所有的标注点会有偏差
        public float Lat; //纬度
    };

    /// <summary>
    /// pParam holds six pointer-sized slots, so the size depends on the process. It is 36 bytes in
    /// a 32-bit process. In a 64-bit process it is 64 bytes, because pParam moves to offset 8 for
    /// alignment and pMngCmdClass sits at 56.
    /// </summary>
    public struct GPSMCMsg_S
    {
        public int nMsgType;
        public int nResult;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.SysUInt)]
        public IntPtr[] pParam;
        public IntPtr pMngCmdClass;
    };

    /// <summary>
    /// Four leading bytes keep the arrays together: 452 bytes of channel, IO and sensor names, then
    /// eight 16-byte vehicle and driver buffers. uDriverID starts at offset 580.
    /// </summary>
    public struct GPSMDVRInfo_S
    {
        public byte ucIoInNum;     //<A9、A8、A7、A6、A5、A4、A3、A2、A1>对应<最高6路IO外出口、acc、门、SOS、刹车、左转向、右转向>
        public byte ucTempSensorNum;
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

    /// <summary>
    /// Each ByValTStr here reserves 110000 characters inline, so one instance marshals to more than
    /// 220 KB plus the marker. Strings longer than 109999 characters are cut.
    /// </summary>
    public struct GPSMapLine_S
    {
        public GPSMapMarker_S Marker;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 110000)]
        public String szJingDu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 110000 )]
        public String szWeiDu;
    };

    /// <summary>
    /// With default alignment, ucMapZoomLevel sits at offset 196 and three padding bytes follow.
    /// nRadius therefore starts at 200, nLngLatCount at 204, and the struct is 208 bytes.
    /// </summary>
    public struct GPSMapMarkerEx_S
    {
        public int nID;
        public int nMarkerType;          //指令点类型：0表示目标点, 1表示轨迹点
        public int nType;   		//标注点的类型
        public int nCreate;   	    //标注点的属性，公共属性及私有属性
        public int bShare;	        //是否共享，0表示不共享，1表示共享
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;   	//标注点的名称
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] szColor;	//颜色
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szRemark;   //报警短信
        public ushort nExtinguisherNum;   //灭火器数量
        public ushort nMapType;       //乘客机 0经纬度是GPS star510原始数据 ,,-1该数据将被忽略  (由地图类型转换的数据须按地图接口SDK标准换回0)
        public byte nUpdate; //0标示调度指令 2019-4-16新增 电子围栏非摄像头报警上报经纬度 1电子围栏经纬度下发的指令
        public byte cWIFIAttr;  //0x0 - 划线型附近的wifi  0x1 - 不是划线型附近的wifi
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szReserve;
        public byte ucMapZoomLevel;	    //圆形标记放大等级, 按百度地图最大18,默认0
        public uint nRadius;	        //半径，单位米
        public uint nLngLatCount;       //经纬度个数
    };

    public struct GPSMediaDataInfo_S
    {
        public Int32 uiMediaID;
        public byte ucMediaType;
        public byte ucCodeFormat;
        public byte ucEventType;
        public byte ucChannel;
        public UInt16 usTotal;
        public UInt16 usIndex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] nReserve;
    };

    /// <summary>
    /// nMask must be an Int32 array of exactly nine elements, 36 bytes in all, for marshaling to
    /// native memory to succeed.
    /// </summary>
    public struct GPSMotionParam_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9, ArraySubType = UnmanagedType.I4)]
        public Int32[] nMask;
        public Int32 bEnable;//使能
        public Int32 nSensitive;//灵敏度 0高 1中 2低
    };

    /// 乘客机专用
    public struct GPSNetFlowParam_S
    {
        /// <summary>
        /// The struct is 64 bytes: three Int32 switches, two float limits, three Int32 fields and
        /// the 32-byte szRes.
        /// </summary>
        public Int32 nIsOpenFlowCount;
        public Int32 nIsOpenDayFlowRemind;
        public Int32 nIsOpenMonthFlwRemind;
        public float fDayLimit;
        public float fMonthLimit;
        public Int32 nDayRemind;
        public Int32 nMonthRemind;
        public Int32 nMonthTotleDay;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szRes;
    };
    public struct GPSNetFlowStatistics_S
    {
        /// <summary>
        /// Private and readonly with no constructor, so only marshaling from native memory fills
        /// it. The whole statistics struct is 108 bytes, with the embedded 64-byte parameters
        /// first.
        /// </summary>
        private readonly GPSNetFlowParam_S FlowParam; //总计
        public float fFlowUsedToday;
        public float fFlowUsedMonth;
        public Int32 nStatisticsTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szRes;
    };
    /// <summary>
    /// FileInfo begins at offset 4 and spans 232 bytes, so nSvrID sits at 236 and dtUploaded
    /// follows at 240.
    /// </summary>
    public struct GPSOflFileInfo_S
    {
        public Int32 nID;
        public GPSFile2SvrMD5Ex_S FileInfo;
        public Int32 nSvrID;
        public SYSTEMTIME dtUploaded;
    };

    /// <summary>
    /// Eight single-byte fields make an 8-byte layout with no padding.
    /// </summary>
    public struct GPSPictureDataInfo_S
    {
        public byte cDataPackIndex;
        public byte cChannel;
        public byte cPictureIndex;
        public byte cStatus;
        public byte cCountPack;
        public byte nResult;
        public byte bMediaFinished;
        public byte cReserve;
    } ;

    public struct GPSRecFile_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 232)]
        public String szFile;
        public Int32 nChnMask;
        public Int32 nAlarmInfo;
        public byte ucYear;
        public byte ucMonth;
        public byte ucDay;

        /// <summary>
        /// The three date bytes plus this 13-byte reserve add up to 16 bytes, following 232 + 4 + 4
        /// = 240. That places uiBegintime exactly at offset 256 and gives a 276-byte struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public byte[] cReserve;
        public Int32 uiBegintime;
        public Int32 uiEndtime;
        public Int32 nChn;
        public Int32 nFileLen;
        public Int32 nRecType;
    };


    public struct GPSRecHead_S
    {
        public Int32 nYear;  ///<文件开始时间
        public Int32 nMonth;
        public Int32 nDay;
        public Int32 nBegHour;
        public Int32	nBegMinute;
        public Int32 nBegSecond;

        /// <summary>
        /// The six Int32 date fields before it take 24 bytes, a multiple of 8, so this ulong lands
        /// at offset 24 without padding. The struct totals 120 bytes.
        /// </summary>
        public ulong u64BegPts;
        public Int32 uiTotalMinSecond;

        public Int32 uiAudioCodec; /// 音频编码类型 参见 Num2Audio
        public Int32 uiAudioChannel; /// 音频声道数
        public Int32 uiAudioSamplesPerSec; /// 音频采样率
        public Int32 uiAudioBitPerSamples; /// 音频位率

        public Int32 uiInfoCodec;  /// 信息流的编码类型   参见Num2Info
        public Int32 uiVideoCodec; /// 视频编码类型 {4=H.264,1=h.264,5=mpeg4, 0=raw yv12}
                                   /// 与AVCODEC_ID 相符合 AV_CODEC_ID_H264
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] szReserve;
    };


    /// <summary>
    /// The 80-character address plus two ushort fields gives an 84-byte layout. Addresses longer
    /// than 79 characters are cut.
    /// </summary>
    public struct GPSSvrAddr_S
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public String IPAddr;
        public ushort usPort;
        public ushort Reserve;
    };

    /// <summary>
    /// This, GPSTranPortDataCount_S and GPSUsrLogCount_S share one 12-byte layout: an Int32 count
    /// followed by eight reserved bytes.
    /// </summary>
    public struct GPSTrackCount_S
    {
        public int nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
    };

    /// <summary>
    /// Info is an inline array of eight 48-byte entries, so the struct is 4 + 8×48 = 388 bytes. The
    /// array must hold exactly eight elements whatever nDevCount says.
    /// </summary>
    public struct  GPSTrackDevCount_S
    {
        public Int32 nDevCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public GPSDevTrackCountInfo_S[] Info;
    };

    public struct GPSTrackInFenceInfo_S
    {
        public Int32 nDevID;
        public GPSTime_S BeginTime;
        public GPSTime_S EndTime;
        public Int32 nStartJingDu;
        public Int32 nStartWeiDu;
        public Int32 nEndJingDu;
        public Int32 nEndWeiDu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szRes;
    }

    public struct GPSTranPortDataCount_S
    {
        public Int32 nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
    };

    public struct GPSTranPortData_S
    {
        public Int32 nID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public String szDevIDNO;
        public Int32 nType; 
        public SYSTEMTIME Time;
        public Int32 nLength;
        /// <summary>
        /// cData is always a 1280-byte inline buffer, regardless of the value in nLength.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1280)]
        public byte[] cData;
    };

    public struct GPSTransPortData_S
    {
        public Int32 nType;//0标识设备在线性状态、1标识地图坐标数测数据、2标识编辑、删除等、3地图版本测试
        //Original_Data-地图版本	MapSDK	Baidu; 1.0.2;sz	Baidu\0rz	Android\0sdk_level21
        public GPSConfigData_S Data; //服务器返回该结构对应的内容格式同标准GPS561二进制数据标注点编辑删除、测距、区域计算，其中编辑需要返回id等属性
    };

    public struct GPSUsrLogCount_S
    {
        public Int32 nCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] szReserve;
    };

    public struct GPSUsrLog_S
    {
        public Int32 nUsrID;
        public Int32 nMainType;  //0 user log ;1 system log; 2 topinformation, 3 DevAlarm, 4 history device alarm; 5. server notice;81 negative alarm  88 利旧用户注销日志 都是存数据库上报日志
        //129 注销日志最新online表 137 wifi属性《mapcache.mapmarker》  140 平台自动维护 hislog
        //判断来自设备指令 private_cmd[public_ordercommon]dispatch_cmddevice_cmd
        public Int32 nSubType;   //用户日志:1login,2logout,3alarm_look ,4vehistat,5modvehigrp,6modvehi 7远程消息  99上报给平台的日志
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String szDevIDNO;
        /// <summary>
        /// The four parameter buffers are raw 256-byte arrays, not strings, so readers decode them
        /// and find the end of the text themselves.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szParam1;     //如果是login,此处表示IP地址; 如果是logout,则为空; 如果是alarm_look,则为IDentify
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szParam2;     //如果是login,此处为空; 如果这是logout, 则为时长(unit:sec) ; 如果是alarm_look,则为alarm_type
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szParam3;     //reserved
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szParam4;     //reserved
        public GPSTime_S time;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szReserve;
    };

    /// <summary>
    /// The six readonly char fields marshal as one ANSI byte each, and with ucMapValid and
    /// ucMapType they fill eight bytes at offset 256. No constructor sets them, so they hold only
    /// what marshaling writes.
    /// </summary>
    public struct GPSVehiDevRelation_S
    {
        public Int32 nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szVehiIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public String szSIMCard;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String szChnAttr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String szIOInAttr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String szIOOutAttr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String szTempAttr;
        public Int32 nMoudle;
        public Int32 nDevType;//! 设备类型
    public Int32 nDevSubType;///< 设备子类型
        public readonly char cMainDevFlag;//! 是否是主设备 仅用于后台判断
        public readonly char cProtocol;//<	协议类型：0	个标准协议 1	原有协议 2	标准协议扩展头协议
        public readonly char cAudioCodec;//<	音频编码类型：0	G7221 1	G726 2	G722.1（农机）
        public readonly char cDiskType;//<	硬盘：0	无盘机 1	WD硬盘 2	NAS网络磁盘
        public readonly char cFactoryType;//!<厂商型号 0 标准型号
        public readonly char cFactoryDevType;//! 厂商内部类型，0 缺省配置对应原始类型
        public byte ucMapValid;       ///< 地图标注有效 0无 2圆型覆盖物 1标记类 3线型  4面类
        public byte ucMapType;       //乘客机 0经纬度是GPS star510原始数据 ,,-1该数据将被忽略  (由地图类型转换的数据须按地图接口SDK标准换回0)

        /// <summary>
        /// Sits at offset 264, followed by nJingDu at 268 and nWeiDu at 272, because the eight
        /// single-byte fields above keep this Int32 aligned without padding.
        /// </summary>
        public Int32 nOnline;          //0离线 1在线 对应遮罩图层

        public Int32 nJingDu;          //经度 WGS84标准+-180度 float数据*600000   协议接口统一*600000  传输取整四舍五入
        public Int32 nWeiDu;

        public DeviceInfo DevInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] szRemarks;
    };

}
