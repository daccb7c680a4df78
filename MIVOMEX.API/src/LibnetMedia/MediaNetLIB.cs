/*
 * Declares the managed side of a native media library for device video, audio, snapshots, file
 * search, download, talkback, broadcast, playback and transparent data. It holds result and
 * message code constants, callback delegate types, and sequential structs that mirror native
 * records. It also holds static extern imports from libnetmedia.dll, plus four from
 * libnetclient.dll. Nothing here keeps state. Most families follow the same pattern: an open
 * import writes an IntPtr or int handle through a ref parameter, and later set-server,
 * set-callback, start, stop and close imports take that handle first. Delegates passed to native
 * code must stay referenced by the caller while they may still be called.
 */
using MIVOMEX.Entity;
using System;
using System.Runtime.InteropServices;

namespace MIVOMEX.API.LibnetMedia
{
    /// <summary>
    /// Apart from the AVFILE_BFRAME_* fields, every member is a constant, a nested type or a static
    /// extern, so nothing needs an instance.
    /// </summary>
    public class MediaNetLIB
    {
         /// <summary>
         /// The imports return plain int rather than bool, so callers compare the result with these
         /// two values; note that failure here is 1, not a nonzero-is-true flag.
         /// </summary>
         public const int NETMEDIA_OK  =    0;
         public const int NETMEDIA_FALSE  = 1;

 
         /// <summary>
         /// NETMEDIA_GetDecHandle uses NETMEDIA_TYPE_VIEWER as its default nType, and
         /// NETMEDIA_Initialize takes an int nType of the same kind.
         /// </summary>
         public const int     NETMEDIA_TYPE_VIEWER   = 0;
         public const int     NETMEDIA_TYPE_REC_SVR  = 1;



 
         /// <summary>
         /// Codes named for the nMsg argument of FUNRealMsgCB. Zero is success, and -1 through -16
         /// run without gaps.
         /// </summary>
         public const int NETMEDIA_REAL_MSG_SUCCESS        = 0;
         public const int NETMEDIA_REAL_MSG_CNT_DS_FD       =  -1;
         public const int NETMEDIA_REAL_MSG_USR_NORIGHT    =  -2;
         public const int NETMEDIA_REAL_MSG_MS_EMPTY        = -3;
         public const int NETMEDIA_REAL_MSG_CNT_MS_FD       = -4;
         public const int NETMEDIA_REAL_MSG_CNT_MS_SUC      = -5;
         public const int NETMEDIA_REAL_MSG_CNT_DEV_FD      = -6;
         public const int NETMEDIA_REAL_MSG_CNT_DEV_SUC     = -7;
         public const int NETMEDIA_REAL_MSG_MS_DISCONNECT  =  -8;
         public const int NETMEDIA_REAL_MSG_USR_FULL_ERROR  = -9;
         public const int NETMEDIA_REAL_MSG_USR_ERROR       = -10;
         public const int NETMEDIA_REAL_MSG_UNKNOW          = -11;
         public const int NETMEDIA_REAL_MSG_FINISHED        = -12;
         public const int NETMEDIA_REAL_MSG_SESSION_END     = -13;
         public const int NETMEDIA_REAL_MSG_DEV_USED        = -14;
         public const int NETMEDIA_REAL_MSG_DEV_OFFLINE     = -15;
         public const int NETMEDIA_REAL_MSG_PLAY_FINISHED   = -16;

         /// <summary>
         /// The loading pair skips -17 to -19. Code that maps messages through an array indexed by
         /// -nMsg needs at least 22 slots to reach -21.
         /// </summary>
         public const int   NETMEDIA_REAL_MSG_LOADING_START     = -20;
         public const int    NETMEDIA_REAL_MSG_LOADING_FINISHED  = -21;
         /// <summary>
         /// This is the only positive message code, so a test of nMsg &lt; 0 does not catch it; it
         /// has to be matched by its exact value.
         /// </summary>
         public const int NETMEDIA_REAL_MSG_USER_NETWORK_TRAFFIC_LIMITED =111;

 
         /// <summary>
         /// Main is 0 and sub is 1. The open imports take nMode as a bare int, so the compiler does
         /// not tie that parameter to these constants.
         /// </summary>
         public const int NETMEDIA_REAL_TYPE_MAIN        =	0;
         public const int     NETMEDIA_REAL_TYPE_SUB    =	1;

 
         /// <summary>
         /// TCP is 0 and UDP is 1. These are connection-mode values for the bare int nCntMode
         /// parameters of the real-play, real-audio and talkback opens.
         /// </summary>
         public const int     NETMEDIA_CNT_TYPE_TCP     =	0;
         public const int     NETMEDIA_CNT_TYPE_UDP     =	1;

 
         public const int NETMEDIA_REAL_DATA_TYPE_HEAD = 1;
         public const int NETMEDIA_REAL_DATA_TYPE_I_FRAME = 1667510320;
         public const int NETMEDIA_REAL_DATA_TYPE_P_FRAME = 1667510576;
         public const int NETMEDIA_REAL_DATA_TYPE_A_FRAME = 1667510832;


 
         public const int NETMEDIA_AUDIO_MIC_CHANNEL = 98;

  
         /// <summary>
         /// Request and response types for the nReqType and nRespType arguments of
         /// NETMEDIA_GetServerAddress. In each pair the response is the request plus one (1/2,
         /// 22/23, 24/25), so pass both members of the same pair together.
         /// </summary>
         public const int CLIENT_MEDIA_MSG_SERVER_ADDR_REQ = 1;
         public const int CLIENT_MEDIA_MSG_SERVER_ADDR_RESP = 2;
         public const int CLIENT_MEDIA_MSG_ANALYADDR_SERVER_ADDR_REQ = 22;
         public const int CLIENT_MEDIA_MSG_ANALYADDR_SERVER_ADDR_RESP = 23;
         public const int CLIENT_MEDIA_MSG_INTERCOM_SERVER_ADDR_REQ = 24;
         public const int CLIENT_MEDIA_MSG_INTERCOM_SERVER_ADDR_RESP = 25;


         /// <summary>
         /// Single-bit flags that combine with bitwise OR; for example GPS | ALARM = 0x0008 |
         /// 0x0010 = 0x0018. ALL is the separate bit 0x8000, not the union 0x003F of the six lower
         /// flags, so a mask test against ALL checks only that bit. These are instance ushort
         /// fields, not constants, so they are read through a MediaNetLIB object.
         /// </summary>
         public ushort  AVFILE_BFRAME_GSENSOR = 0x0001;
         public ushort  AVFILE_BFRAME_SENSOR  = 0x0002;
         public ushort  AVFILE_BFRAME_STATUS  = 0x0004;
         public ushort  AVFILE_BFRAME_GPS     = 0x0008;
         public ushort AVFILE_BFRAME_ALARM   = 0x0010;
         public ushort AVFILE_BFRAME_DEVINFO = 0x0020;
         public ushort  AVFILE_BFRAME_ALL     = 0x8000;
         #region TypeDef
         /// <summary>
         /// None of these delegates carries UnmanagedFunctionPointer, so the function pointer the
         /// marshaler builds uses the platform default convention, which is stdcall on 32-bit
         /// Windows. This one is taken by NETMEDIA_SNSetSnapMsgCB and
         /// NETMEDIA_QTSetQueryTransparentMsgCB.
         /// </summary>
         public delegate void FUNMsgCB(int nMsg,  IntPtr pUsr);

         /// <summary>
         /// Registered by the search (SF) and download (DF) message setters. The ref-int getters
         /// NETMEDIA_SFGetSearchMsg and NETMEDIA_DFGetDFileMsg return a message and parameter of
         /// the same shape.
         /// </summary>
         public delegate void  FUNMsgCBTwo(int nMsg, int nParam,  IntPtr pUsr);

         /// <summary>
         /// Taken by both NETMEDIA_SetRealDataCallBack and its Ex form. pFrameBuf points at native
         /// memory; to keep the bytes, copy nFrameLen of them into a managed array with
         /// Marshal.Copy. llFrameStamp is unsigned 64-bit, so subtracting a later stamp from an
         /// earlier one wraps around instead of going negative.
         /// </summary>
         public delegate void FUNRealDataCB( IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp,
             IntPtr  pUsr);

         /// <summary>
         /// Same parameter list as FUNRealDataCB but a distinct delegate type, used only by
         /// NETMEDIA_TBSetAudioDataCB. A FUNRealDataCB instance cannot be passed there without
         /// wrapping its method in this type.
         /// </summary>
         public delegate void FUNAudioDataCB(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp, IntPtr pUsr);

         /// <summary>
         /// Registered through NETMEDIA_SNSetSnapDataCB. The data arrives as a pointer plus nLen,
         /// so Marshal.Copy of nLen bytes is how managed code reads it.
         /// </summary>
         public delegate void FUNDataCB( IntPtr  pBuf, int nLen, int nPos, IntPtr  pUsr);

         /// <summary>
         /// Registered once, without a handle, through NETMEDIA_SNSetSnapshotTimerDataCB. szDevIDNO
         /// and nChn name a device and channel, the same pair given to NETMEDIA_SNSetSnapshotDev.
         /// The string is marshaled from a native ANSI char pointer into a new managed string on
         /// each call.
         /// </summary>
         public delegate void  FUNDataCBTwo(string szDevIDNO, int nChn, IntPtr pBuf, int nLen, IntPtr pUsr); 

         /// <summary>
         /// NETMEDIA_QTSetQueryTransparentDataCB declares CharSet.Ansi, but this delegate receives
         /// the result as a raw pointer. When it holds text, Marshal.PtrToStringAnsi(pBuf, nLen)
         /// reads exactly nLen bytes without relying on a terminator.
         /// </summary>
         public delegate void  FUNQueryDataCB(IntPtr pBuf, int nLen,  IntPtr pUsr);

         /// <summary>
         /// Registered through NETMEDIA_SetRealDecUsrDataCallBack. Unlike the playback variant
         /// below, it has no timestamp parameter.
         /// </summary>
         public delegate void  FUNDecUsrDataCB(IntPtr pUsrData, int nDataLen, int nDataType, IntPtr  pUsr);

         /// <summary>
         /// Playback counterpart, registered with NETMEDIA_PBSetUsrDataCallBack. It adds u64Pts,
         /// which has the same unsigned 64-bit type as IndexHead_S.Pts.
         /// </summary>
         public delegate void FUNDecRecUserDataCB(IntPtr pUsrData, int nDataLen, int nDataType, ulong u64Pts, IntPtr pUsr);

         /// <summary>
         /// Shared by the real-play, real-audio, talkback, broadcast and playback message setters.
         /// Its signature equals FUNMsgCB, but the two are separate types, so an instance of one
         /// cannot be passed where the other is expected.
         /// </summary>
         public delegate void  FUNRealMsgCB(int nMsg, IntPtr pUsr);

         /// <summary>
         /// Registered through NETMEDIA_SFSetSearchFileCB. pFile has the same IntPtr type that
         /// NETMEDIA_DFStartDownFile, NETMEDIA_PBStartPlayback and NETMEDIA_PBStartDown take as
         /// their file argument.
         /// </summary>
         public delegate void  FUNFileCB(IntPtr pFile, IntPtr pUsr);

         /// <summary>
         /// Planar YUV picture: Y has its own stride, and U and V share nUVStride. Rows are stride
         /// bytes apart, which can exceed nWidth, so a row copy must advance by the stride. If a
         /// 640x480 frame is 4:2:0, each chroma plane has 240 rows.
         /// </summary>
         public delegate void  FUNRealDecCB(IntPtr pY, int nYStride, IntPtr pU, IntPtr pV, int nUVStride,
             int nWidth, int nHeight, ulong nStamp, int nType, IntPtr  pUsr);

         /// <summary>
         /// Same parameter list as FUNRealDecCB but a separate type, required by
         /// NETMEDIA_PBSetDecCallBack; one handler method can be wrapped in either type.
         /// </summary>
         public delegate void DecCBFun(IntPtr pY, int nYStride, IntPtr pU, IntPtr pV, int nUVStride,
	        int nWidth, int nHeight, ulong nStamp, int nType, IntPtr pUsr);
         #endregion

         #region Struct
         /// <summary>
         /// Pack = 1 removes padding: 2 + 2 + 8 gives Marshal.SizeOf of 12. Default packing would
         /// put Pts at offset 8 and give 16, so a native header read with PtrToStructure lines up
         /// only with byte-packed data.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
         public struct IndexHead_S
         {
             public ushort usDataType;
             public ushort usDataLen;
             public ulong Pts;
         }
         /// <summary>
         /// Two ushorts, four bytes, with no padding under any packing setting.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
         public struct AVFILEData_S
         {
             public ushort usDataType;  // 数据类型, AVFILE_BFRAME_GSENSOR等，用于检测校验
             public ushort usDataLen;   // 结构体长度
         }

         /// <summary>
         /// Eight status bytes, two Int16 values and four reserved ints: 8 + 4 + 16 = 28 bytes,
         /// with no padding because each field already starts on its own alignment. The first
         /// twelve bytes have the same order and types as StatusInfo_S.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
         public struct AVFILEStatusInfo_S
         {
             public byte AccStatus;
             public byte Brake;
             public byte Winker;
             public byte TempValid;
             public byte TempUnit;
             public byte SpeedValid;
             public byte SpeedUnit;
             public byte AlarmIn;

             public Int16 Temperature;
             public Int16 speed;

             /// <summary>
             /// ByValArray with SizeConst 4 embeds the four ints inline in the struct rather than
             /// as a pointer.
             /// </summary>
             [MarshalAs(UnmanagedType.ByValArray,SizeConst = 4)]public int[] nReserve; // 保留
         };

         /// <summary>
         /// Default packing aligns each double to 8. The two ints and two UInt16 values fill bytes
         /// 0 to 11, and four padding bytes follow. The doubles sit at 16 and 24, nSpinHz at 32,
         /// then two padding bytes. drivenDistance is at 36 and the reserved ints at 40, for 48
         /// bytes in all.
         /// </summary>
         [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
         public struct AVFILEGPSInfo_S
         {
             public int bGpsValid;
             public int cSpeedUnit;
             public UInt16 usGpsAngle;
             public UInt16 usSpeed;
             public Double dbJingDu;
             public Double dbWeiDu;
             public UInt16 nSpinHz;//转速
             public UInt32 drivenDistance;//行驶距离
             [MarshalAs(UnmanagedType.ByValArray,SizeConst = 2)]public int[] nReserve;
         }


        /// <summary>
        /// szIDNO and szName are fixed 32-byte ANSI buffers stored inline. ByValTStr keeps a byte
        /// for the terminator, so at most 31 characters survive and longer text is cut. With the
        /// nested 200-byte Addr the record is 4 + 32 + 32 + 4 + 200 = 272 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct GPSServerInfo_S
        {
            public int nID;

            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 32)]public string szIDNO;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string szName;

            public int nGroup;

            public GPSAddrInfo_S Addr;
        }

        /// <summary>
        /// There is no StructLayout attribute, but C# structs are sequential by default, so this
        /// marshals as nSvrID followed by the 200-byte address: 204 bytes.
        /// NETMEDIA_GetServerAddress receives it by ref, so the native side can write into the
        /// caller's copy.
        /// </summary>
        public struct GPSServerAddr_S
        {
            public int nSvrID;
            public GPSAddrInfo_S Addr;
        }

        /// <summary>
        /// With CharSet.Ansi, the C# char fields marshal as one byte each, not two. cGpsStatus,
        /// cSpeedUnit and the direction fields therefore hold small numbers, read with a cast such
        /// as (int)cDirectionLatitude.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct GPSInfo_S
        {
            public char cGpsStatus;//=>0:无效数据,一侍定位
            public char cSpeedUnit;
            public UInt16 usSpeed;  // 速度,单位Hm/h
            public byte ucLatitudeDegree;
            public byte ucLatitudeCent;
            public byte ucLongitudeDegree;
            public byte ucLongitudeCent;
            /// <summary>
            /// Here the second fields are 32-bit and usGpsAngle is a single byte, while GPSDataEx
            /// uses 64-bit long and UInt16 for them. A buffer written in one layout cannot be read
            /// as the other.
            /// </summary>
            public UInt32 ulLatitudeSec;   // 纬度
            public UInt32 ulLongitudeSec; // 经度
            public Byte usGpsAngle;
            public char cDirectionLatitude;    // 纬度方向，0:北纬 1:南纬
            public char cDirectionLongitude;  // 经度方向，0:东经 1:西经，
            public UInt16 nSpinHz;//转速
            public byte GpsExist;
            /// <summary>
            /// R8 and I4 restate the default marshaling for double and int. The double is aligned
            /// to 8, so one padding byte follows GpsExist before it.
            /// </summary>
            [MarshalAs(UnmanagedType.R8)] public double elevational;
            [MarshalAs(UnmanagedType.I4)] public int starNumber;
            public float fLatitudeDegree;
            public float fLongitudeDegree;
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 4)] public string reserved;
        }
        /// <summary>
        /// Same leading fields as GPSInfo_S but with the wider types noted there, plus GpsTimeUTC,
        /// drivenDistance and a 16-byte reserved tail. Marshal.SizeOf must be taken from this type,
        /// not from GPSInfo_S.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct GPSDataEx
        {
            public char cGpsStatus;     //=>0:无效数据,一侍定位
            public char cSpeedUnit;
            public UInt16 usSpeed;  // 速度,单位Hm/h
            public byte ucLatitudeDegree;
            public byte ucLatitudeCent;
            public byte ucLongitudeDegree;
            public byte ucLongitudeCent;
            public long ulLatitudeSec;   // 纬度
            public long ulLongitudeSec; // 经度
            public UInt16 usGpsAngle;
            public char cDirectionLatitude;    // 纬度方向，0:北纬 1:南纬
            public char cDirectionLongitude;  // 经度方向，0:东经 1:西经，
            public UInt16 nSpinHz;
            public Byte GpsExist;
            [MarshalAs(UnmanagedType.R8)] public double elevational; //海拔
            [MarshalAs(UnmanagedType.I4)] public int starNumber;    //卫星数
            public float fLatitudeDegree;                    //新通信模块传过来的纬度
            public float fLongitudeDegree;                        //新通信模块传过来的经度
            [MarshalAs(UnmanagedType.I4)]  public int GpsTimeUTC;
            /// <summary>
            /// By the unit in this field's own comment, a raw value of 25 means 25 × 0.1 = 2.5 km.
            /// </summary>
            public uint drivenDistance;								//1分钟内累加的(单位0.1km)
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 16)] public string reserved;
        }

        /// <summary>
        /// Fixed-size record: 64 + 4 × 32 = 192 bytes of ANSI IP text plus four ushorts, 200 bytes
        /// with no padding. Each string keeps one byte for the terminator, so text longer than 31
        /// characters (63 for szLanIP) is cut; a dotted IPv4 address has at most 15.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct GPSAddrInfo_S
        {
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 64)] public string szLanIP ;	// 局域网IP

            [MarshalAs(UnmanagedType.ByValTStr ,SizeConst = 32)]public string szDeviceIP1;       // 设备端IP1

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string szDeviceIP2;       // 设备端IP2

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string szClientIP1;       // 客户端IP1

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string szClientIP2;       // 客户端IP2

            /// <summary>
            /// Ports are ushort, so 0 to 65535; a larger int cast down wraps, for example 70000
            /// becomes 4464.
            /// </summary>
            public ushort  usDevicePort;  // 设备端端口

            public ushort usClientPort;  // 客户端端口

            public ushort usSvrVersion; 				//服务器端程序的版本

            public ushort usReserve; 				//保留
        };

     
     
        /// <summary>
        /// Four bytes. Unit decides how AccelerateValue is read, so readings with Unit 1 and Unit 2
        /// cannot be compared without converting first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct GYROSensorInfo_S
        {
            public short AccelerateValue;
            public short Unit;  // 1=米/秒/秒，2=英尺/秒/秒
        }
        /// <summary>
        /// Eight bytes: three signed axis values, each in -32768 to 32767, then the unit code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SENSORInfo_S
        {
            public short AccelerateX;
            public short AccelerateY;
            public short AccelerateZ;
            public short Unit;  // 1=米/秒/秒，2=英尺/秒/秒
        }
        /// <summary>
        /// Twelve bytes, matching the leading fields of AVFILEStatusInfo_S in order and type but
        /// without the reserved ints.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct StatusInfo_S
        {
            /// <summary>
            /// 0xFF means unknown, so AccStatus != 0 is not the same as on; test for 1 explicitly.
            /// </summary>
            public byte AccStatus;  //0OFF\1ON\0xFF未知
            public byte Brake;		//制动
            public byte Winker;		//转向
            /// <summary>
            /// TempValid and SpeedValid are unsigned bytes, so the -1 named in their comments
            /// arrives as 255.
            /// </summary>
            public byte TempValid;  //是否采集了温度 -1没有采集 0采集
            public byte TempUnit;   //温度单位 //1=摄氏度，2=华氏度
            public byte SpeedValid; //是否采集了时速 -1没有采集 0采集
            public byte SpeedUnit;    //温度单位 //1=公里/小时，2=英里/小时
            public byte AlarmIn;        // 0:无 1:有
            /// <summary>
            /// Temperature is a signed Int16, so the all-0xFF invalid pattern reads as -1 rather
            /// than 65535.
            /// </summary>
            public Int16 Temperature;   // 温度0xFF 0xFF :无效值
            public Int16 speed;//设备上送的速度  时间里程功能客户端用
        }

        /// <summary>
        /// 4 + 32 + 3 × 4 = 48 bytes; szDevIDNO holds at most 31 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ClientMediaAVParam_S
        {
            public int nAVType;

            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 32)]public string szDevIDNO;

            public int nChannel;

            public int nType;

            public int nReserve;
        }

        /// <summary>
        /// The two shorts share one 4-byte slot, giving 4 × 4 + 2 + 2 + 2 × 4 = 28 bytes with no
        /// padding. NETMEDIA_SFStartSearchFile takes these values in a different order: year,
        /// month, day, record type, channel, begin, end. nFileAttr has no slot there;
        /// NETMEDIA_SFOpenSrchFile has an attribute argument.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ClientMediaDloadRecSearch_S
        {
            public int nChannel;
            public int nYear;
            public int nMonth;
            public int nDay;
            public short nRecType;
            public short nFileAttr;
            public int nBegTime;
            public int nEndTime;
        }


        //1078 4.0文件查询 查询、定位、下载活动媒体文件
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ClientMediaDloadRecSearch1078_S
        {
            /// <summary>
            /// The 32-byte device number leaves room for 31 characters and starts the record at
            /// offset 0.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 32)]
            public string szDevIDNO;

            public int nChannel;  // bit0-63 表示1-64通道

            public int nYear;
            public int nMonth;
            public int nDay;
            /// <summary>
            /// Seconds since midnight: 08:30:15 gives 8 × 3600 + 30 × 60 + 15 = 30615, and the last
            /// second of a day is 86399.
            /// </summary>
            public int nBegTime;  // 小时 * 3600 + 分 * 60 + 秒
            public int nEndTime;  // 小时 * 3600 + 分 * 60 + 秒

            /// <summary>
            /// After the string and six ints, this UInt64 lands at offset 56, already 8-aligned.
            /// The three trailing bytes end at 67 and the struct is padded to 72.
            /// </summary>
            public UInt64 lluAlarm;  // 报警标志 BIT0-127

            /// <summary>
            /// The three byte fields correspond to the ucRecType, ucStreamType and ucStorageType
            /// arguments of NETMEDIA_SFStartSearchFile1078.
            /// </summary>
            public byte ucRecType;  // 录像类型
            public byte ucStreamType; // 码流类型
            public byte ucStorageType;   // 存储器类型：主或存储器
        }

        /// <summary>
        /// Start and end each carry their own date, so a search can cross midnight. For example,
        /// 23:00 to 01:00 the next day is nBegTime 82800 and nEndTime 3600, with the day fields one
        /// apart. NETMEDIA_SFStartSearchFileEx takes the channel after the record type, not first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ClientMediaDloadRecSearchEx_S
        {
            public int nChannel;
            public int nYearS;
            public int nMonthS;
            public int nDayS;
            public int nBegTime;
            public int nYearE;
            public int nMonthE;
            public int nDayE;
            public int nEndTime;
            public short nRecType;
            public short nFileAttr;
        }

        // dloadsnapshot
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ClientMediaDloadSnapshot_S
        {
            /// <summary>
            /// 4 + 1 + 7 = 12 bytes with no padding. NETMEDIA_SNOpenSnapshotEx takes the resolution
            /// as a C# char, sent as one ANSI byte, so pass (char)ucResolution.
            /// </summary>
            public int nChannel;
            public byte ucResolution;
            [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 7)]
            public string cReserve;
        }

        //综合平台>>>平台
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_ITEM
        {
            /// <summary>
            /// Job record embedded in the add request and the query response, and passed alone by
            /// ref to NETCLIENT_MCAddFtpTask1078. The two 40-byte numbers hold up to 39 characters
            /// and szPlate up to 31. The time fields use SYSTEMTIME from the imported Entity
            /// namespace, whose size decides where padding before lluAlarm falls.
            /// </summary>
            public UInt32   uID;//Guid ID 下载任务的GUID
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szStorageServerIDNO;//40 存储服务器的国标编号
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szDevIDNO;//40 备的国标编号
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]//设备的车牌号(不要写到部级中)
            public string szPlate;//Char 32
            public byte   ucColor;//Byte 1 车牌颜色
            /// <summary>
            /// ucChannel is signed, with range -128 to 127, which covers the channel numbers 1 to
            /// 64 from its comment.
            /// </summary>
            public sbyte  ucChannel;//Byte 1 视频通道号1～64
            public SYSTEMTIME stStartTime;//Structure 16 起始时间
            public SYSTEMTIME stEndTime;//Structure 16 结束时间
            public UInt64   lluAlarm;//报警标志 BIT0-127
            public byte   ucResourceType;//DWORD 4 资源类型:状态时间
            public byte   ucStreamType;//DWORD 4 码流类型:0(双码流),1(主码流),2(副码 流)
            public byte   ucStorage;//DWORD 4 存储器类型:0(主码流存储器),1(副码流存储 器)
            public byte   ucNetworkSelected;//DWORD 4 网络选择:0(有线优先),1(无线优先),2(仅 有线),3(仅无线)
            public byte   ucJobState;//DWORD 4 状态
        }	
    
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_STORAGE_SERVER_INFO
        {
            /// <summary>
            /// 1 + 40 + 40 = 81 bytes. Every member has byte alignment, so there is no padding.
            /// </summary>
            public byte ucValid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szStorageServerIDNO;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szStorageServerName;
        }


        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_DEVINFO
        {
            /// <summary>
            /// One 40-byte ANSI device number, holding up to 39 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szDevIDNO;
        }

        /// <summary>
        /// Pack = 4 caps alignment at four, so lluAlarm needs only a 4-byte boundary. Devices is a
        /// single inline entry next to the separate nDeviceCount, so this shape carries one device.
        /// NETCLIENT_MCGetFtpTask1078 takes it by ref with an explicit bufferSize, which for this
        /// shape is Marshal.SizeOf(typeof(JT_FTP_DOWNLOAD_JOB_QUERY_REQ)).
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)] 
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_REQ
        {
            public byte ucVersion;
            public SYSTEMTIME stStartTime;
            public SYSTEMTIME stEndTime;
            public UInt64 lluAlarm;
            public Int32 uChannels;
            public Int32 uPageIndex;
            public byte ucPageSize;
            public Int32 nDeviceCount;
            public JT_FTP_DOWNLOAD_JOB_QUERY_DEVINFO Devices;
        }

        /// <summary>
        /// Also packed to four: ucVersion and ucError are followed by two padding bytes, then
        /// uTotal at offset 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)] 
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_RESP
        {
            public byte ucVersion;
            public byte ucError;
            public Int32 uTotal;
            /// <summary>
            /// A raw byte block. 243 is exactly three times the 81-byte size of
            /// JT_FTP_STORAGE_SERVER_INFO, so such records would start at offsets 0, 81 and 162
            /// within it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 243)]
            public byte[] JT_FTP_STORAGE_SERVER_INFO;
            public byte ucJobRecordCount;
            /// <summary>
            /// Only one Items entry is declared inline after ucJobRecordCount, so this struct holds
            /// a single job record.
            /// </summary>
            public JT_FTP_DOWNLOAD_JOB_ITEM Items;
        }

        /// <summary>
        /// Header-only shape. Default packing also places uTotal at offset 4, so these three fields
        /// line up with the start of JT_FTP_DOWNLOAD_JOB_QUERY_RESP.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_RESP1
        {
            public byte ucVersion;
            public byte ucError;
            public Int32 uTotal;
        }

        /// <summary>
        /// ucVersion and ucRunNow mirror the byte arguments, both defaulting to 1, that
        /// NETCLIENT_MCAddFtpTask1078 takes separately from the item.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_ADD_REQ
        {
            public byte ucVersion;
            public byte ucRunNow;
            public JT_FTP_DOWNLOAD_JOB_ITEM Item;
        }
        
        /// <summary>
        /// The add, control and delete responses share this two-byte form: version, then error
        /// code.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_ADD_RESP
        {
            public byte ucVersion;
            public byte ucError;
        }

    
        /// <summary>
        /// Two bytes, two padding bytes, nIDCount at offset 4 and one inline ID at 8: 12 bytes.
        /// SizeConst 1 embeds a single int, so there is room for one ID whatever nIDCount says.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_CONTROL_REQ
        {
            public byte ucVersion;
            public byte ucControlCode;
            public int nIDCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] uIDs;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_CONTROL_RESP
        {
            public byte ucVersion;
            public byte ucError;
        }
        
        /// <summary>
        /// One byte, three padding bytes, nIDCount at offset 4 and one inline ID at 8: 12 bytes,
        /// with the same single-ID limit as the control request.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_DEL_REQ
        {
            public byte ucVersion;
            public int nIDCount;
            [MarshalAs(UnmanagedType.ByValArray,SizeConst = 1)]
            public int[] uIDs;
        }
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct JT_FTP_DOWNLOAD_JOB_DEL_RESP
        {
            public byte ucVersion;
            public byte ucError;
        }
        #endregion

        #region API
        /// <summary>
        /// Every import here uses StdCall and the C# default CharSet, which is Ansi. Strings
        /// therefore go out as null-terminated ANSI char pointers, null references as null
        /// pointers, and bool arguments as 4-byte Win32 BOOL values.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_Initialize(int nType);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_UnInitialize();

        /// <summary>
        /// The default nType is inserted by the C# compiler at each call site, so the native
        /// function always receives an explicit value.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr NETMEDIA_GetDecHandle(int nType = NETMEDIA_TYPE_VIEWER);

        /// <summary>
        /// szGUID is sent as an ANSI string; a null reference arrives as a null pointer.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetSession(string szGUID); 

        /// <summary>
        /// usPort is a ushort. Casting a larger int wraps (70000 becomes 4464), so range-check
        /// ports before the cast.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetDirSvr(string szIP, ushort usPort);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_AVPlayCtrl1078(IntPtr lRealHandle, int nCommand);

        /// <summary>
        /// Writes the new handle into lpRealHandle by ref. C# requires the variable to be assigned
        /// first, for example to IntPtr.Zero. The only difference from NETMEDIA_OpenRealPlay is the
        /// extra nAvType argument.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_OpenRealPlay1078(string szDevIDNO, int nChn, int nMode, int nCntMode, int nAvType, bool bTransmit, ref  IntPtr lpRealHandle);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_OpenRealPlay(string szDevIDNO, int nChn, int nMode, int nCntMode, bool bTransmit, ref  IntPtr lpRealHandle);

        /// <summary>
        /// The same handle, IP, port and session signature repeats for the RA, SN, SF, DF, TB, BC,
        /// PB and QT families. Only DF passes its handle as int.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetRealServer(IntPtr lRealHandle, string szIP, ushort usPort, string szSession);

        /// <summary>
        /// The delegate is turned into a native function pointer for this call only. The marshaler
        /// does not keep the managed delegate alive, so store it in a field for as long as the
        /// handle may raise messages.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetRealMsgCallBack(IntPtr lRealHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetRealDataCallBack(IntPtr lRealHandle, IntPtr pUsr, FUNRealDataCB fUNRealDataCB);

        /// <summary>
        /// Takes the same FUNRealDataCB type as NETMEDIA_SetRealDataCallBack, so one handler method
        /// can serve both registrations.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetRealDataCallBackEx(IntPtr lRealHandle, IntPtr pUsr, FUNRealDataCB FUNRealDataCB);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetRealDecCallBack(IntPtr lRealHandle, IntPtr pUsr, FUNRealDecCB fUNRealDecCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetRealDecUsrDataCallBack(IntPtr lRealHandle, IntPtr pUsr, FUNDecUsrDataCB fUNDecUsrDataCB);

        /// <summary>
        /// hWnd is the window to render into. bPriorRGB16 defaults to false at the
        /// call site.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_StartRealPlay(IntPtr lRealHandle, IntPtr hWnd, bool bPriorRGB16 = false);

        /// <summary>
        /// The handle is passed by value, so neither stop nor close clears the caller's IntPtr
        /// variable; reset it yourself after closing.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_StopRealPlay(IntPtr lRealHandle);


        /// <summary>
        /// Same parameters as NETMEDIA_StartRealPlay, including the compile-time default
        /// bPriorRGB16 = false.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_StartView(IntPtr lRealHandle, IntPtr hWnd, bool bPriorRGB16 = false);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_StopView(IntPtr lRealHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetStreamMode(IntPtr lRealHandle, int nMode);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetDelayTime(IntPtr lRealHandle, int dwMinMinsecond, int dwMaxMinsecond);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_AdjustedWndRect(IntPtr lRealHandle);


        /// <summary>
        /// lPlay is an int rather than a bool, so it is sent as the exact integer given, not as a
        /// 0/1 BOOL.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PlaySound(IntPtr lRealHandle, int lPlay);

        /// <summary>
        /// wVolume is 16-bit unsigned, 0 to 65535. A cast from int keeps only the low 16 bits, so
        /// clamp before casting.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetVolume(IntPtr lRealHandle, ushort wVolume);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RequireAudio(IntPtr lRealHandle);

        /// <summary>
        /// The file path is converted to the ANSI code page during marshaling, so characters
        /// outside it do not reach the native side unchanged.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_CaptureBMP(IntPtr lRealHandle, string szBmpFile);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_CaptureJPEG(IntPtr lRealHandle, string szJPEGFile);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetDivHwnd(IntPtr lRealHandle, int nIndex, IntPtr hWnd);


        /// <summary>
        /// NETMEDIA_SetDivPlay takes nPlay by value and NETMEDIA_GetDivPlay writes it back through
        /// ref, using the same nIndex.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SetDivPlay(IntPtr lRealHandle, int nIndex, int nPlay);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_GetDivPlay(IntPtr lRealHandle, int nIndex, ref int nPlay);


        /// <summary>
        /// The rate is written into the caller's int through the ref parameter; the int return
        /// value is a separate result.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_GetFlowRate(IntPtr lRealHandle, ref int lpFlowRate);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PtzCtrl(IntPtr lRealHandle, int nCommand, int nSpeed, int nParam);


        /// <summary>
        /// Takes the same handle as the stop call; see the note there about the caller's variable.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_CloseRealPlay(IntPtr lRealHandle);

        /// <summary>
        /// The explicit CharSet.Ansi gives the same string marshaling as the default on the other
        /// imports. The handle is written through ref IntPtr, as with the real-play opens.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_RAOpenRealAudio(string szDevIDNO, int nChn, int nMode, int nCntMode, bool bTransmit, ref IntPtr lpRealHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RASetRealServer(IntPtr lRealHandle, string szIP, ushort usPort, string szSession);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RASetRAudioMsgCallBack(IntPtr lRealHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RAStartRealAudio(IntPtr lRealHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RAStopRealAudio(IntPtr lRealHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RAPlaySound(IntPtr lRealHandle, int lPlay);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RASetVolume(IntPtr lRealHandle, ushort wVolume);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_RACloseRealAudio(IntPtr lRealHandle);


        /// <summary>
        /// Here the output handle is the first parameter, unlike the real-play opens, where it
        /// comes last.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNOpenSnapshot(ref  IntPtr lpSnapshot, string szDevIDNO, int nChn);

        /// <summary>
        /// ucResolution is a C# char marshaled as a single ANSI byte, so a resolution byte b is
        /// passed as (char)b.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNOpenSnapshotEx(ref  IntPtr lpSnapshot, string szDevIDNO, int nChn, char ucResolution);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNSetRealServer(IntPtr lSnapshotHandle, string szIP, ushort usPort, string szSession);

        /// <summary>
        /// Uses FUNMsgCB rather than FUNRealMsgCB, even though the two delegates have the same
        /// signature.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNSetSnapMsgCB(IntPtr lSnapshotHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNSetSnapDataCB(IntPtr lSnapshotHandle, IntPtr pUsr, FUNDataCB fUNDataCB);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNStartSnapshot(IntPtr lSnapshotHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNStopSnapshot(IntPtr lSnapshotHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNCloseSnapshot(IntPtr lSnapshotHandle);


        /// <summary>
        /// None of the four timer imports takes a handle. Devices are added with
        /// NETMEDIA_SNSetSnapshotDev and data arrives through the single FUNDataCBTwo registration.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNOpenSnapshotTimer();

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNSetSnapshotTimerDataCB(IntPtr pUsr, FUNDataCBTwo fUNDataCBTwo);

        /// <summary>
        /// The time, interval and count are uint, so a negative int cast to them becomes a large
        /// value; -1 turns into 4294967295.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNSetSnapshotDev(string szDevIDNO, int nChn, int nType,
            uint nTimeSecond, uint nIntervalSecond, uint nSnapshotNum);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SNStopSnapshotTimer();


        /// <summary>
        /// These four imports come from libnetclient.dll, not libnetmedia.dll, and their callback
        /// type is declared in LibnetClient.NetApi. Each writes an int handle through lpHandle.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCGetFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_QUERY_REQ pDevFtpGetTask1078, UInt32 bufferSize,
            IntPtr pUsr, LibnetClient.NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);

        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCDelFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_DEL_REQ pDevFtpDelTask1078, UInt32 bufferSize,
            IntPtr pUsr, LibnetClient.NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);

        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCUpdataFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_CONTROL_REQ pDevFtpUpataTask1078, UInt32 bufferSize,
            IntPtr pUsr, LibnetClient.NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);

        /// <summary>
        /// Takes the job item directly. The version and run-now bytes are inserted at the call site
        /// as 1 unless given.
        /// </summary>
        [DllImport("libnetclient.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCAddFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_ITEM pDevFtpAddTask1078,
            IntPtr pUsr, LibnetClient.NetApi.FUNDownDataCB pfnDownData, ref int lpHandle, byte ucVersion = 1, byte ucRunNow = 1);

        /// <summary>
        /// The search family passes its handle as int. The value written to lpSearchHandle goes as
        /// int to NETMEDIA_SFSetSearchMsgCB through NETMEDIA_SFCloseSearchFile.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFOpenSrchFile(ref int lpSearchHandle, string szDevIDNO, int nLocation, int nAttributenFile);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFSetRealServer(IntPtr lTalkbackHandle, string szIP, ushort usPort, string szSession);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFSetSearchMsgCB(int lSearchHandle, IntPtr pUsr, FUNMsgCBTwo fUNMsgCBTwo);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFGetSearchMsg(int lSearchHandle, ref int lpMsg, ref int lpParam);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFSetSearchFileCB(int lSearchHandle, IntPtr pUsr, FUNFileCB fUNFileCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFStartSearchFile(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, int nAlarmType = 0);


        /// <summary>
        /// Extends the plain search with the 64-bit alarm mask and three byte selectors. As bytes,
        /// those selectors cannot carry values above 255.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFStartSearchFile1078(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime,
            UInt64 lluAlarm, byte ucRecType, byte ucStreamType, byte ucStorageType, int nAlarmType = 0);

        /// <summary>
        /// Takes separate start and end dates, the same values the Ex search struct stores, but
        /// with the channel after the record type.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFStartSearchFileEx(int lSearchHandle, int nYearS, int nMonthS, int nDayS, int nBegTime, int nYearE, int nMonthE, int nDayE, int nEndTime, int nRecType, int nChn, int nAlarmType = 0);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFSetSearchParam(int lSearchHandle, int nParamType);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFStopSearchFile(int lSearchHandle);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_SFCloseSearchFile(int lSearchHandle);

        /// <summary>
        /// Int handle, like the search family; nAttribute is the only setup argument given at open
        /// time.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFOpenDownFile(ref int lpDownHandle, int nAttribute);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFSetRealServer(int lDownHandle, string szIP, ushort usPort, string szSession);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFSetDFileMsgCB(int lDownHandle, IntPtr pUsr, FUNMsgCBTwo fUNMsgCBTwo);

        /// <summary>
        /// Returns a message and parameter through two ref ints, the same shape that FUNMsgCBTwo
        /// receives from NETMEDIA_DFSetDFileMsgCB.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFGetDFileMsg(int lDownHandle, ref int lpMsg, ref int lpParam);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFGetFlowRate(int lDownHandle, ref int lpFlowRate);


        /// <summary>
        /// pFile has the IntPtr type that FUNFileCB delivers, and szDownFile, the target path, is
        /// sent as ANSI.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFStartDownFile(int lDownHandle, IntPtr pFile, string szDownFile);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFStopDownFile(int lDownHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_DFCloseDownFile(int lDownHandle);


        /// <summary>
        /// This open writes an int handle, while the TB imports that follow take IntPtr. The value
        /// has to be wrapped, for example new IntPtr(handle), before it can be passed to them.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBOpenTalkback(string szDevIDNO, int nChn, int nCntMode, ref int lpTalkbackHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBSetRealServer(IntPtr lTalkbackHandle, string szIP, ushort usPort, string szSession);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBSetTalkbackMsgCallBack(IntPtr lTalkbackHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBSetTalkbackAudioCodec(IntPtr lTalkbackHandle, int nAudioCodec);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBStartTalkback(IntPtr lTalkbackHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBStopTalkback(IntPtr lTalkbackHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBPlaySound(IntPtr lTalkbackHandle, int lPlay);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBSetVolume(IntPtr lTalkbackHandle, ushort wVolume);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBCloseTalkback(IntPtr lTalkbackHandle);


        /// <summary>
        /// Writes an IntPtr handle, matching the IntPtr first parameter of the other TB imports, so
        /// no conversion is needed.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBOpenTalkbackTran(string szDevIDNO, int nChn, int nCntMode, ref  IntPtr lpTalkbackHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBSetAudioDataCB(IntPtr lTalkbackHandle, IntPtr pUsr, FUNAudioDataCB fUNAudioDataCB);

        /// <summary>
        /// Audio frames are passed as a byte array, so zero bytes inside the data reach the native
        /// side intact. nFrameLen gives the length actually read.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBInputAudioData(IntPtr lTalkbackHandle, byte[] pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_TBCloseTalkbackTran(IntPtr lTalkbackHandle);


        /// <summary>
        /// nServerPort is an int here, unlike the ushort ports of the set-server imports, so the
        /// type does not enforce the 0 to 65535 range. Pass a request and response type from the
        /// same CLIENT_MEDIA_MSG_* pair.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_GetServerAddress(string szSession,
             string szServerIP, int nServerPort, int nReqType, int nRespType, int nMediaType, ref GPSServerAddr_S pSrvAddr);

        /// <summary>
        /// Opens with no device. Devices join and leave through NETMEDIA_BCAddDevice and
        /// NETMEDIA_BCDelDevice, each keyed by device number and channel.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCOpenBroadcast(ref  IntPtr lpBroadcastHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCSetRealServer(IntPtr lBroadcastHandle, string szIP, ushort usPort, string szSession);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCSetBroadcastMsgCallBack(IntPtr lBroadcastHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCStartBroadcast(IntPtr lBroadcastHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCStopBroadcast(IntPtr lBroadcastHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCAddDevice(IntPtr lBroadcastHandle, string szDevIDNO, int nChn);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCDelDevice(IntPtr lBroadcastHandle, string szDevIDNO, int nChn);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_BCCloseBroadcast(IntPtr lBroadcastHandle);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayType(IntPtr lPlaybackHandle, int MEDIA_DOWNLOAD_TYPE);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayParam(IntPtr lPlaybackHandle, int nPlayType1078, int nPlayTimes1078);

        /// <summary>
        /// Writes the playback handle by ref and takes no device or channel; the file is supplied
        /// later as pFile.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBOpenPlayBack(ref IntPtr lpPlaybackHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetRealServer(IntPtr lPlaybackHandle, string szIP, ushort usPort, string szSession);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayMsgCallBack(IntPtr lPlaybackHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBGetPlayMsg(IntPtr lPlaybackHandle, ref int lpMsg);


        /// <summary>
        /// bPlayOnlyIFrame and bPriorRGB16 go out as 4-byte BOOLs, and bPriorRGB16 is filled in as
        /// false at compile time when omitted.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBStartPlayback(IntPtr lPlaybackHandle, IntPtr pFile,
            int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame,
            IntPtr hWnd, bool bPriorRGB16 = false);


        /// <summary>
        /// Adds nBufferSize, whose default is 2 * 1024 * 1024 = 2097152. As a uint it accepts up to
        /// 4294967295.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBStartPlaybackEx(IntPtr lPlaybackHandle, IntPtr pFile,
            int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame,
            IntPtr hWnd, bool bPriorRGB16 = false, uint nBufferSize = 2 * 1024 * 1024);

        /// <summary>
        /// Takes DecCBFun, not FUNRealDecCB; a handler method with matching parameters can be
        /// wrapped in either type.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetDecCallBack(IntPtr lPlaybackHandle, IntPtr pUsr, DecCBFun DecFun);

        /// <summary>
        /// The defaults 1 here and 5 on the level import are applied at each call site, so
        /// NETMEDIA_PBSetMosaicFlag(h) sends 1.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetMosaicFlag(IntPtr lPlaybackHandle, int nFlag = 1);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetMosaicLevel(IntPtr lPlaybackHandle, int nLevel = 5);

        /// <summary>
        /// In each corner pair the height scale comes before the width scale, so a swap between
        /// them is not caught by the compiler, since all four are float.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetMosaicAreaScale(IntPtr lPlaybackHandle, float fLeftTopHeightScale, float fLeftTopWidthScale, float fRightBottomHeightScale, float fRightBottomWidthScale);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBStopPlayback(IntPtr lPlaybackHandle);


        /// <summary>
        /// Shares its first six parameters with NETMEDIA_PBStartPlayback but takes a save path
        /// instead of a window; bResumeDown defaults to false at the call site.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBStartDown(IntPtr lPlaybackHandle, IntPtr pFile,
            int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame,
            string pSaveFile, bool bResumeDown = false);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBStopDown(IntPtr lPlaybackHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBAdjustedWndRect(IntPtr lPlaybackHandle);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBFlashWnd(IntPtr lPlaybackHandle);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBGetFlowRate(IntPtr lPlaybackHandle, ref int lpFlowRate);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBPlaySound(IntPtr lPlaybackHandle, int lPlay);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetVolume(IntPtr lPlaybackHandle, ushort wVolume);


        /// <summary>
        /// One import carries both directions: the bPause flag is sent as a 4-byte BOOL.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBPause(IntPtr lPlaybackHandle, bool bPause);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayRate(IntPtr lPlaybackHandle, int nRate);
        /// <summary>
        /// The position is a signed int; NETMEDIA_PBGetPlayTime reads a value of the same type back
        /// through ref.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayTime(IntPtr lPlaybackHandle, int nMinSecond);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayIFrame(IntPtr lPlaybackHandle, bool bIFrame);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetUsrDataCallBack(IntPtr lPlaybackHandle, IntPtr pUsr, FUNDecRecUserDataCB funDec);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetPlayFast(IntPtr lPlaybackHandle, int nPlayFastTimes);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetBackTimes(IntPtr lHandle, int nBackTimes);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBSetIFrameBack(IntPtr lPlaybackHandle, int nIFrameBackTimess);
        /// <summary>
        /// Both getters write through ref int, so the reported value is capped at 2147483647.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBGetPlayTime(IntPtr lPlaybackHandle, ref int lpMinSecond);
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBGetDownTime(IntPtr lPlaybackHandle, ref int lpMinSecond);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBCaptureBMP(IntPtr lPlaybackHandle, string szBmpFile);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_PBClosePlayback(IntPtr lPlaybackHandle);

        #region BASIC_TRANSPARENT_DATA
        /// <summary>
        /// The transparent-data family has two handle-free manager imports next to per-device
        /// imports that take a handle.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTStartQueryTransparentMgr();

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTStopQueryTransparentMgr();

        /// <summary>
        /// The handle comes first as ref IntPtr, like the snapshot open, and szDevIDNO is sent as
        /// ANSI.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_QTOpenQueryTransparent(ref IntPtr lpQueryTransparent, string szDevIDNO);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTSetRealServer(IntPtr lQueryTransparent, string szIP,
            ushort usPort, string szSession);


        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTSetQueryTransparentMsgCB(IntPtr lQueryTransparent, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_QTSetQueryTransparentDataCB(IntPtr lQueryTransparent, IntPtr pUsr, FUNQueryDataCB fUNQueryDataCB);

        /// <summary>
        /// The plain and EX forms share one signature and differ only in entry point, so switching
        /// between them needs no argument change.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTStartQueryTransparent(IntPtr lQueryTransparent, int nType, string szParam);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTStartQueryTransparentEX(IntPtr lQueryTransparent, int nType, string szParam);



        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTStopQueryTransparent(IntPtr lQueryTransparent);

        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETMEDIA_QTCloseQueryTransparent(IntPtr lQueryTransparent);


        /// <summary>
        /// szTranData goes out as an ANSI null-terminated string, so a zero character inside it
        /// ends the data as the native side sees it.
        /// </summary>
        [DllImport("libnetmedia.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_QTSendTranData(IntPtr lQueryTransparent, string szTranData);
        #endregion

        #endregion
    }
}
