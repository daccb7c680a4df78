/*
 * Declares the managed side of two native libraries, libnetmedia.dll and libnetclient.dll, as
 * P/Invoke entry points, together with the structs they read and write, the callback delegate
 * types they call back through, and the integer codes those callbacks report. Most feature
 * families work the same way: live view, live audio, snapshot, file search, download, talkback,
 * broadcast, playback and transparent query. An Open call writes a native handle into a ref int,
 * the family's server-address, callback and start calls take that handle, and a Stop or Close call
 * ends it. Most device-ID parameters go out through a custom UTF-8 marshaler named by string,
 * while IPs, sessions and paths use default ANSI string marshaling. The enums at the end reuse the
 * message constants so that a callback's raw int can be matched by name.
 */
using NewClientWpf.Data;
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Apis
{
    /// <summary>
    /// Everything here is a static extern, a nested type or a constant, except the alarm-mask and
    /// AVFILE_BFRAME_* fields, which are per instance. Most callers therefore never need to
    /// construct the class.
    /// </summary>
    public class MediaNetLIB
    {
        /// <summary>
        /// Status values for the native calls' int results. Success is 0 and failure is 1, the
        /// reverse of a C boolean, so test a result with == NETMEDIA_OK rather than treating it as
        /// true or false.
        /// </summary>
        public const int NETMEDIA_OK = 0;
        public const int NETMEDIA_FALSE = 1;

        /// <summary>
        /// NETMEDIA_GetDecHandle takes one of these as nType and defaults to NETMEDIA_TYPE_VIEWER
        /// (0) when the argument is omitted.
        /// </summary>
        public const int NETMEDIA_TYPE_VIEWER = 0;
        public const int NETMEDIA_TYPE_REC_SVR = 1;
        /// <summary>
        /// Message codes reported through the message callbacks. Apart from SUCCESS they are all
        /// negative, including the CNT_MS_SUC and CNT_DEV_SUC codes, so a sign test cannot separate
        /// good news from bad; compare exact values. The list skips -17, -19 and -22, and the
        /// download enum below defines -17 and -19 on its own.
        /// </summary>
        public const int NETMEDIA_REAL_MSG_SUCCESS = 0; //0:成功
        public const int NETMEDIA_REAL_MSG_CNT_DS_FD = -1;//-1:无法连接目录服务器
        public const int NETMEDIA_REAL_MSG_USR_NORIGHT = -2;//-2:用户无权限
        public const int NETMEDIA_REAL_MSG_MS_EMPTY = -3;//-3:设备未启动媒体服务器
        public const int NETMEDIA_REAL_MSG_CNT_MS_FD = -4;//-4:连接流媒体服务器失败
        public const int NETMEDIA_REAL_MSG_CNT_MS_SUC = -5;//:5:连接流媒体服务器成功
        public const int NETMEDIA_REAL_MSG_CNT_DEV_FD = -6;//-6:连接设备服务器失败
        public const int NETMEDIA_REAL_MSG_CNT_DEV_SUC = -7;//-7:连接设备服务器成功
        public const int NETMEDIA_REAL_MSG_MS_DISCONNECT = -8;//-8:流媒体服务器失去连接
        public const int NETMEDIA_REAL_MSG_USR_FULL_ERROR = -9;//-9:服务器人数满
        public const int NETMEDIA_REAL_MSG_USR_ERROR = -10;//-10用户登录错误，此时buffer = KeyID
        public const int NETMEDIA_REAL_MSG_UNKNOW = -11;
        public const int NETMEDIA_REAL_MSG_FINISHED = -12;
        public const int NETMEDIA_REAL_MSG_SESSION_END = -13;
        public const int NETMEDIA_REAL_MSG_DEV_USED = -14;
        public const int NETMEDIA_REAL_MSG_DEV_OFFLINE = -15;
        public const int NETMEDIA_REAL_MSG_PLAY_FINISHED = -16;
        public const int NETMEDIA_REAL_MSG_PWD_ERROR = -18;
        public const int NETMEDIA_REAL_MSG_LOADING_START = -20;
        public const int NETMEDIA_REAL_MSG_LOADING_FINISHED = -21;
        public const int NETMEDIA_REAL_MSG_SESSION_LIMITED = -23;//-23:目录服务器链路数超限

        /// <summary>
        /// Stream selector: 0 is main and 1 is sub. ClientMediaAVParam_S.nType and the nMode of
        /// NETMEDIA_SetStreamMode use the same numbering.
        /// </summary>
        public const int NETMEDIA_REAL_TYPE_MAIN = 0;
        public const int NETMEDIA_REAL_TYPE_SUB = 1;

        /// <summary>
        /// Values for the nCntMode parameters of NETMEDIA_OpenRealPlay, NETMEDIA_RAOpenRealAudio,
        /// NETMEDIA_TBOpenTalkback and the other open calls: 0 selects TCP and 1 selects UDP.
        /// </summary>
        public const int NETMEDIA_CNT_TYPE_TCP = 0;
        public const int NETMEDIA_CNT_TYPE_UDP = 1;

        /// <summary>
        /// Compare nFrameType against these exactly. The three frame codes differ only in their
        /// lowest byte, and HEAD is 1, far from all three, so range tests would mix them up.
        /// </summary>
        public const int NETMEDIA_REAL_DATA_TYPE_HEAD = 1;
        public const int NETMEDIA_REAL_DATA_TYPE_I_FRAME = 0x636C7630;
        public const int NETMEDIA_REAL_DATA_TYPE_P_FRAME = 0x636C7631; 
        public const int NETMEDIA_REAL_DATA_TYPE_A_FRAME = 0x636C7632;

        public const int NETMEDIA_AUDIO_MIC_CHANNEL = 0x62;//98;

        /// <summary>
        /// Two 16-bit fields in default sequential layout, 4 bytes in all with no padding.
        /// </summary>
        public struct AVFILEData_S
        {
            public UInt16 usDataType;
            public UInt16 usDataLen;
        }
        /// <summary>
        /// Private masks holding the same 0xFFFFFFFF as the alarmTypeL and alarmTypeH defaults of
        /// NETMEDIA_SFStartSearchFileDatSystem. Stored in a ulong, the literal fills only the low
        /// 32 bits.
        /// </summary>
        private ulong alarmTypeL = 0xFFFFFFFF;
        private ulong alarmTypeH = 0xFFFFFFFF;
        /// <summary>
        /// Single-bit flags that combine with bitwise OR; for example GPS | ALARM gives 0x0008 |
        /// 0x0010 = 0x0018. The six low flags use bits 0x0001 to 0x0020, and ALL uses the top bit
        /// 0x8000. They are public instance fields rather than const, so reading them needs a
        /// MediaNetLIB object and any code holding one can change them.
        /// </summary>
        public UInt16 AVFILE_BFRAME_GSENSOR = 0x0001;//Gsensor信息
        public UInt16 AVFILE_BFRAME_SENSOR = 0x0002;//Sensor信息
        public UInt16 AVFILE_BFRAME_STATUS = 0x0004;//OBD状态信息
        public UInt16 AVFILE_BFRAME_GPS = 0x0008;//Gps信息
        public UInt16 AVFILE_BFRAME_ALARM = 0x0010;//AlarmIn信息
        public UInt16 AVFILE_BFRAME_DEVINFO = 0x0020;//系统附加信息
        public UInt16 AVFILE_BFRAME_ALL = 0x8000;//默认都保存

        /// <summary>
        /// The default layout places the fields at offsets 0, 4, 8 and 10, then leaves 4 bytes of
        /// padding so that dbJingDu lands on 16. dbWeiDu follows at 24, nSpinHz at 32,
        /// drivenDistance at 36 after 2 padding bytes, and nReserve at 40..47, for 48 bytes in all.
        /// Resizing or reordering any field moves every offset after it.
        /// </summary>
        public struct AVFILEGPSInfo_S
        {
            public int bGpsValid;// Double nb
            public int cSpeedUnit;// char	//0为Km/h, 1位nmi/h(NZ)
            public UInt16 usGpsAngle;//west:180 ~ 359 est:0 ~ 179
            public UInt16 usSpeed;   //精度：0.01  DBV
            public double dbJingDu;    //标准GPS数据格式 Minutes
            public double dbWeiDu;
            public UInt16 nSpinHz;
            public UInt32 drivenDistance;//表示行驶里程km
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public int[] nReserve;
        }
        /// <summary>
        /// Four Int16 values fill 0..7 and four inline reserve ints fill 8..23, for 24 bytes.
        /// SENSORInfo_S below has the same first 8 bytes, so only those 8 bytes agree between the
        /// two types.
        /// </summary>
        public struct AVFILESensorInfo_S
        {
            public Int16 AccelerateX;//加速度
            public Int16 AccelerateY;
            public Int16 AccelerateZ;
            public Int16 Unit;//0为cm/s,1为in/s
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] nReserve;
        };
        /// <summary>
        /// Eight one-byte flags sit at 0..7, Temperature and speed at 8 and 10, and the reserve
        /// ints at 12..27, for 28 bytes. The first 12 bytes match StatusInfo_S field for field.
        /// </summary>
        public struct AVFILEStatusInfo_S
        {
            public Byte AccStatus;  //0:ACC off 1:ACC on
            public Byte Brake;  //0:释放                    1:按下 
            public Byte Winker; //0:向左转                  1:向右转
            public Byte TempValid; // 温度不合法 全0x7fff
            public Byte TempUnit; //温度 单位 0位摄氏度 1摄氏度
            public Byte SpeedValid;  //速度合法
            public Byte SpeedUnit;  //0为Kmh,1为Nmh
            public Byte AlarmIn;  //报警1为告警
            public Int16 Temperature;  //温度
            public Int16 speed; //速度
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] nReserve;
        };

        /// <summary>
        /// ByValTStr with SizeConst 32 reserves 32 inline bytes and keeps at most 31 bytes of ANSI
        /// text plus the terminating null, cutting longer IDs. Under the system code page a
        /// non-ASCII character can take two of those bytes. The struct is 4 + 32 + 3 × 4 = 48
        /// bytes.
        /// </summary>
        public struct ClientMediaAVParam_S
        {
            public int nAVType;//0视频1音频  文件为0， ADAS为1
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDevIDNO;
            public int nChannel;
            public int nType;//0，主码流；1，子码流
            public int nReserve;
        }

        /// <summary>
        /// Holds the same criteria as the arguments of NETMEDIA_SFStartSearchFile1078, though in a
        /// different order. Layout: the ID at 0..31, six ints at 32..55, lluAlarm on the 8-byte
        /// boundary at 56, three bytes at 64..66, and padding to 72.
        /// </summary>
        public struct ClientMediaDloadRecSearch1078_S
        {//搜索下载文件查询条件
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDevIDNO;
            public int nChannel;
            public int nYear; //年月日
            public int nMonth;
            public int nDay;
            public int nBegTime;  //开始搜索时分秒状态
            public int nEndTime;  //截止搜索时分秒状态
            public UInt64 lluAlarm;
            public byte ucRecType;
            public byte ucStreamType;
            public byte ucStorageType;
        }



        /// <summary>
        /// Nine ints fill 0..35 and the two Int16 values sit at 36 and 38, for 40 bytes. From
        /// nYearS through nEndTime the fields follow the argument order of
        /// NETMEDIA_SFStartSearchFileEx after its handle.
        /// </summary>
        public struct ClientMediaDloadRecSearchEx_S
        {//搜索下载文件查询条件
            public int nChannel;
            public int nYearS;//年月日
            public int nMonthS;
            public int nDayS;
            public int nBegTime;  //开始搜索时分秒状态
            public int nYearE;//年月日
            public int nMonthE;
            public int nDayE;
            public int nEndTime;  //截止搜索时分秒状态
            public Int16 nRecType;//参见客户端数据类型   
            public Int16 nFileAttr;//0x00:I帧文件  0x01:B帧文件[包含I,P帧] 0x80:报警帧  
        }

        /// <summary>
        /// Here the two Int16 values sit between the date and the times, at 16 and 18, which puts
        /// nBegTime at 20 and nEndTime at 24, for 28 bytes. ClientMediaDloadRecSearchEx_S puts its
        /// shorts last instead, so the two types cannot be swapped.
        /// </summary>
        public struct ClientMediaDloadRecSearch_S
        {//搜索下载文件查询条件
            public int nChannel;
            public int nYear; //年月日
            public int nMonth;
            public int nDay;
            public Int16 nRecType;//参见客户端数据类型   
            public Int16 nFileAttr;//0x00:I帧文件  0x01:B帧文件[包含I,P帧] 0x80:报警帧  
            public int nBegTime;  //开始搜索时分秒状态
            public int nEndTime;  //截止搜索时分秒状态
        }


        /// <summary>
        /// The int at 0, ucResolution at 4 and the 7 reserve bytes at 5..11 fill exactly 12 bytes,
        /// with no padding. cReserve can hold at most 6 bytes of text plus the null.
        /// </summary>
        public struct ClientMediaDloadSnapshot_S
        {//抓拍文件查询条件
            public int nChannel;
            public byte ucResolution;//分辨率
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
            public string cReserve;
        }

        /// <summary>
        /// Pack = 1 removes padding: usDataType is at 0, usDataLen at 2 and Pts at 4, for 12 bytes.
        /// With the default packing Pts would move to offset 8 and the size to 16, and every read
        /// from Pts onward would be 4 bytes off.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct IndexHead_S
        {
            public UInt16 usDataType; //0x797b
            public UInt16 usDataLen;  //包含该head和之后索引结构体的总长
            public UInt64 Pts;
        }

        /// <summary>
        /// The five inline ANSI strings take 64 + 4 × 32 = 192 bytes, and the four UInt16 values
        /// follow at 192..199, so the struct is 200 bytes with no padding. Each string keeps at
        /// most SizeConst − 1 bytes of text.
        /// </summary>
        public struct GPSAddrInfo_S
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string szLanIP; // 局域网IP地址 最多有4个局域网IP和掩码和终端在同一局域网，需要将其掩码再次匹配一次
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDeviceIP1; // 设备IP1
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDeviceIP2; // 设备IP2
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szClientIP1; // 客户端IP1
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szClientIP2; // 客户端IP2
            public UInt16 usDevicePort;
            public UInt16 usClientPort;
            public UInt16 usSvrVersion; // 版本号（取值是0和1，转换时，统一调用GetVersion函数，该函数根据SvrVersion确定默认版本号，0默认为1.0.0.0，1...）
            public UInt16 usReserve;
        }
        /// <summary>
        /// nSvrID sits at 0 and the 200-byte address at 4, for 204 bytes. NETMEDIA_GetServerAddress
        /// takes this struct by ref, so the marshaler copies it in and back out, and the inline
        /// strings reach the managed fields only after the call returns.
        /// </summary>
        public struct GPSServerAddr_S
        {
            public int nSvrID;
            public GPSAddrInfo_S Addr;
        }
        /// <summary>
        /// The layout is 4 + 32 + 32 + 4 + 200 = 272 bytes, with nGroup at 68 and Addr at 72.
        /// </summary>
        public struct GPSServerInfo_S
        {
            public int nID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szIDNO;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szName;
            public int nGroup;
            public GPSAddrInfo_S Addr;
        }
        /// <summary>
        /// Char fields in a struct marshal as single ANSI bytes under the default charset, matching
        /// one-byte native fields; the degree and minute fields are bytes, so values above 127 stay
        /// intact. Changing a field to a wider type shifts every later offset.
        /// </summary>
        public struct GPSDataEx
        {
            public char cGpsStatus;
            public char cSpeedUnit;		//0为Km/h,1为nm/h
            public UInt16 usSpeed;
            public byte ucLatitudeDegree;	//度，Minutes数据格式
            public byte ucLatitudeCent;		//分，分小数四位
            public byte ucLongitudeDegree;	//度
            public byte ucLongitudeCent;	//分，分小数四位
            /// <summary>
            /// The Int64 seconds at 8 and 16 set the rest of the layout. usGpsAngle sits at 24,
            /// nSpinHz at 28 and GpsExist at 30, then one padding byte leaves elevational at 32.
            /// reserved fills 60..75, and the struct pads to 80 bytes. GPSInfo_S uses UInt32
            /// seconds and is only 48 bytes, so a buffer of one type must not be read as the other.
            /// </summary>
            public Int64 ulLatitudeSec;	//秒，秒小数4位
            public Int64 ulLongitudeSec;	//秒，秒小数4位
            public UInt16 usGpsAngle;
            public Char cDirectionLatitude;
            public Char cDirectionLongitude;
            public UInt16 nSpinHz;
            public Byte GpsExist; //模块是否存在：1表示存在，0表示不存在
            public double elevational; //高度数据：海拔高度，单位为米
            public int starNumber; //当前所使用的卫星数量
            public float fLatitudeDegree;//纬度°值
            public float fLongitudeDegree;//经度°值
            public int GpsTimeUTC;
            public uint drivenDistance;//表示行驶里程km
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public string reserved;
        }
        /// <summary>
        /// szFile and szDevIDNO are raw byte arrays rather than strings, so decoding them,
        /// including where their text ends, is left to the caller. The 239-byte path plus the five
        /// one-byte chars end exactly at 244, where nFileOffset starts with no padding. The ints
        /// then run on: szDevIDNO at 276..307, nSvrID at 324, 328 bytes in all.
        /// </summary>
        public struct GPSFileDat_S
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 239)]public byte[] szFile;//目录名
            public char streamType;//媒体码流类型[0X00：主码流，0X01：子码流]
            public char audioType;//音频类型
            public char cDiskType;//磁盘类型0主存储器；1备份存储器2灾备存储器
            public char cDiskNum;//磁盘序号1...9
            public char bRecording;//是否正在录像中
            public uint nFileOffset;//偏移
            public int nChnMask; //录像文件通道掩码
            public int nAlarmInfo;  //报警信息
            public int nYear;   //年
            public int nMonth;  //月
            public int nDay;    //日
            public uint uiBegintime;    //开始秒数
            public uint uiEndtime;  //结束秒数
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] szDevIDNO;
            public Int32 nChn;
            public UInt32 nFileLen;
            public Int32 nFileType;//add 20120227
            public Int32 nLocation;
            public Int32 nSvrID;
        }

        /// <summary>
        /// The fields at offsets 0..7 match GPSDataEx, but the UInt32 seconds at 8 and 12 shift
        /// everything after them. usGpsAngle sits at 16, elevational at 24, the two floats at 36
        /// and 40, and reserved at 44..47, for 48 bytes.
        /// </summary>
        public struct GPSInfo_S
        {
            public char cGpsStatus;
            public char cSpeedUnit;		//0为Km/h,1为nm/h
            public UInt16 usSpeed;
            public byte ucLatitudeDegree;	//度，Minutes数据格式
            public byte ucLatitudeCent;		//分，分小数四位
            public byte ucLongitudeDegree;	//度
            public byte ucLongitudeCent;	//分，分小数四位
            public UInt32 ulLatitudeSec;	//秒，秒小数4位
            public UInt32 ulLongitudeSec;	//秒，秒小数4位
            public UInt16 usGpsAngle;
            public char cDirectionLatitude;
            public char cDirectionLongitude;
            public UInt16 nSpinHz;
            public Byte GpsExist; //模块是否存在：1表示存在，0表示不存在
            public double elevational; //高度数据：海拔高度，单位为米
            public int starNumber; //当前所使用的卫星数量
            public float fLatitudeDegree;//纬度°值
            public float fLongitudeDegree;//经度°值
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            public string reserved;
        }

        /// <summary>
        /// Six 4-byte values fill 0..23, the 32-byte ID fills 24..55, and seven ints follow up to
        /// 83, for 84 bytes. nAudioType sits at offset 68, the slot where GPSDownDatSystemFile_S
        /// keeps nDownFileType.
        /// </summary>
        public struct GPSPlayBackDatSystemFile_S
        {
            public int nYear;//年
            public int nMonth;//月
            public int nDay;//日
            public uint nBegSecond; //开始秒数
            public uint nEndSecond; //结束秒数
            public int nChn;//通道
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] szDevIDNO;
            public int nStreamType;//码流类型
            public int nDiskType;//磁盘类型;
            public int nDiskNum;//磁盘序号
            public int nAudioType;//音频类型 163xx的里面取
            public int nFileType;//add 20120227
            public int nLocation;
            public int nSvrID;

        }

        /// <summary>
        /// Same 84-byte layout as GPSPlayBackDatSystemFile_S, with nDownFileType at offset 68 in
        /// place of nAudioType.
        /// </summary>
        public struct GPSDownDatSystemFile_S
        {
            public int nYear;//年
            public int nMonth;//月
            public int nDay;//日
            public uint nBegSecond; //开始秒数
            public uint nEndSecond; //结束秒数
            public int nChn;//通道
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] szDevIDNO;
            public int nStreamType;//码流类型
            public int nDiskType;//磁盘类型
            public int nDiskNum;//磁盘序号
            public int nDownFileType;//下载类型
            public int nFileType;//add 20120227
            public int nLocation;
            public int nSvrID;
        }


        /// <summary>
        /// 12 bytes: the eight flag bytes and two Int16 values of AVFILEStatusInfo_S, without its
        /// 16 reserve bytes.
        /// </summary>
        public struct StatusInfo_S
        {
            public Byte AccStatus;  //0:ACC off 1:ACC on
            public Byte Brake;  //0:释放					1:按下 
            public Byte Winker; //0:向左转					1:向右转
            public Byte TempValid; // 温度不合法 全0x7fff
            public Byte TempUnit; //温度 单位
            public Byte SpeedValid;  //速度合法
            public Byte SpeedUnit;  //0为Kmh,1为Nmh
            public Byte AlarmIn;  //报警1为告警
            public Int16 Temperature;  //温度
            public Int16 speed;
        }

        /// <summary>
        /// 8 bytes: the four Int16 fields of AVFILESensorInfo_S, without its reserve ints.
        /// </summary>
        public struct SENSORInfo_S
        {
            public Int16 AccelerateX;//加速度
            public Int16 AccelerateY;
            public Int16 AccelerateZ;
            public Int16 Unit;//0为cm/s,1为in/s
        };

        /// <summary>
        /// 4 bytes: one Int16 value followed by the same kind of Unit field as SENSORInfo_S.
        /// </summary>
        public struct GYROSensorInfo_S
        {
            public Int16 AccelerateValue;//加速度
            public Int16 Unit;//0为cm/s,1为in/s
        };

        #region ***************媒体API  1.0***************
        /// <summary>
        /// pUsrData is a native pointer to nDataLen bytes, valid only during the call.
        /// </summary>
        public delegate void FUNDecUsrDataCB(IntPtr pUsrData, int nDataLen, int nDataType, IntPtr pUsr);
        /// <summary>
        /// Message callback type for the live-view, live-audio, talkback, broadcast and playback
        /// handles. Native code keeps only a function pointer, so the caller must hold the delegate
        /// instance in a field, not a local, for as long as native code may call it. Otherwise the
        /// garbage collector can reclaim it while a call into it is still possible.
        /// </summary>
        public delegate void FUNRealMsgCB(int nMsg, IntPtr pUsr);
        /// <summary>
        /// Used by NETMEDIA_SFSetSearchFileCB and NETMEDIA_SFSetSearchFileDatCB. pFile is a bare
        /// native pointer, so reading it means calling Marshal.PtrToStructure with a struct whose
        /// layout matches the native record exactly.
        /// </summary>
        public delegate void FUNFileCB(IntPtr pFile, IntPtr pUsr);
        /// <summary>
        /// Used by both NETMEDIA_SetRealDataCallBack and NETMEDIA_SetRealDataCallBackEx. pFrameBuf
        /// points to nFrameLen bytes of native memory, which Marshal.Copy moves into a managed
        /// array. The same lifetime rule as for the message callback applies to this delegate
        /// instance.
        /// </summary>
        public delegate void FUNRealDataCB(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp, IntPtr pUsr);
        /// <summary>
        /// The Y, U and V planes arrive as native pointers valid only during the call. The stride
        /// and size arguments describe the native planes.
        /// </summary>
        public delegate void FUNRealDecCB(IntPtr pY, int nYStride, IntPtr pU, IntPtr pV, int nUVStride, int nWidth, int nHeight, ulong nStamp, int nType, IntPtr pUsr);

        //初始化影音库
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_Initialize")]
        public static extern int NETMEDIA_Initialize(int nType);
        //反初始化影音库
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_UnInitialize")]
        public static extern int NETMEDIA_UnInitialize();
        //返回解码句柄
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_GetDecHandle")]
        public extern static IntPtr NETMEDIA_GetDecHandle(int nType = NETMEDIA_TYPE_VIEWER);
        //设置解暗句ID
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetSession")]
        public static extern int NETMEDIA_SetSession(String szGUID);
        //设置DirSvr服务器地址
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetDirSvr")]
        public static extern int NETMEDIA_SetDirSvr(String szIP, ushort usPort);
        //qp、pause、play、stop等控制音视频播放
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_AVPlayCtrl1078")]
        public static extern int NETMEDIA_AVPlayCtrl1078(int lRealHandle, int nCommand);


        /// <summary>
        /// 打开实时监控句柄
        /// </summary>
        /// <param name="szDevIDNO">设备ID号，以字符串格式传递参数</param>
        /// <param name="nChn">设备通道号</param>
        /// <param name="nMode">实时监控的后台模式 0：不转传，不接收用户数据 1：不转传，接收用户数据 2：转传，不接收用户数据 3：转传，接收用户数据</param>
        /// <param name="nCntMode">码流类型 0：TCP连接 1：UDP连接]</param>
        /// <param name="nAVType">0视频1音频文件为0， ADAS为1</param>
        /// <param name="bTransmit">为True是表示接收发预览请求到流媒体服务器上，然后由流媒体服务器转发到接收端</param>
        /// <param name="lpRealHandle">实时监控句柄</param>
        /// <returns>成功返回真 0，失败返回假 C＃ 中 int 1</returns>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_OpenRealPlay1078")]
        public static extern int NETMEDIA_OpenRealPlay1078([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, int nMode, int nCntMode, int nAvType, bool bTransmit, ref int lpRealHandle);
        /// <summary>
        /// Takes the arguments of NETMEDIA_OpenRealPlay1078 without nAvType. The device ID goes
        /// through the marshaler named by the string NewClientWpf.Apis.UTF8Marshaler, which is
        /// resolved at call time, so renaming or moving that class breaks every import that names
        /// it. bTransmit marshals as a 4-byte Win32 BOOL, and the new handle comes back in
        /// lpRealHandle for the later live-view calls.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_OpenRealPlay")]
        public static extern int NETMEDIA_OpenRealPlay([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, int nMode, int nCntMode, bool bTransmit, ref int lpRealHandle);
        //设置实时监控句柄的流媒体服务起地址
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetRealServer")]
        public static extern int NETMEDIA_SetRealServer(int lRealHandle, String szIP, ushort usPort, String szSession);
        //设置实时监控句柄的状态回调函数，回调数据以字符格式回传
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetRealMsgCallBack")]
        public static extern int NETMEDIA_SetRealMsgCallBack(int lRealHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);
        //设置实时监控句柄的流媒数据回调函数，回调数据以原始数据格式回传
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetRealDataCallBack")]
        public static extern int NETMEDIA_SetRealDataCallBack(int lRealHandle, IntPtr pUsr, FUNRealDataCB fUNRealDataCB);
        /// <summary>
        /// Same signature as NETMEDIA_SetRealDataCallBack, so a single FUNRealDataCB instance fits
        /// either registration.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetRealDataCallBackEx")]
        public static extern int NETMEDIA_SetRealDataCallBackEx(int lRealHandle, IntPtr pUsr, FUNRealDataCB FUNRealDataCB);
        //设置实时监控句柄的解码数据回调函数，回调数据将以回调为yuv格式数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetRealDecCallBack")]
        public static extern int NETMEDIA_SetRealDecCallBack(int lRealHandle, IntPtr pUsr, FUNRealDecCB fUNRealDecCB);


        /// <summary>
        /// Registers FUNDecUsrDataCB for a live-view handle. The playback counterpart,
        /// NETMEDIA_PBSetUsrDataCallBack, takes FUNDecRecUserDataCB, which adds a u64Pts argument,
        /// so the two delegate types are not interchangeable.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetRealDecUsrDataCallBack")]
        public static extern int NETMEDIA_SetRealDecUsrDataCallBack(int lRealHandle, IntPtr pUsr, FUNDecUsrDataCB fUNDecUsrDataCB);

        //打开实时监控，客户端熟受数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_StartRealPlay")]
        public static extern int NETMEDIA_StartRealPlay(int lRealHandle, IntPtr hWnd, bool bPriorRGB16 = false);//显示所需窗口的句柄
        //停止实时监控，客户端不再收取数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_StopRealPlay")]
        public static extern int NETMEDIA_StopRealPlay(int lRealHandle);

        /// <summary>
        /// Same argument list as NETMEDIA_StartRealPlay. hWnd must be a Win32 window handle; WPF
        /// elements have none of their own, so it comes from an HwndHost or WindowInteropHelper.
        /// The bPriorRGB16 default of false is compiled into each call site.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_StartView")]
        public static extern int NETMEDIA_StartView(int lRealHandle, IntPtr hWnd, bool bPriorRGB16 = false);//显示所需窗口的句柄
        //停止实时监控，客户端不再收取数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_StopView")]
        public static extern int NETMEDIA_StopView(int lRealHandle);
        /// <summary>
        ///设置实时监控的码流模式
        /// </summary>
        /// <param name="lRealHandle">实时监控句柄</param>
        /// <param name="nMode">视频分辨率类型[0主码流,1子码流]</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetStreamMode")]
        public static extern int NETMEDIA_SetStreamMode(int lRealHandle, int nMode);
        //设置重连参数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetDelayTime")]
        public static extern int NETMEDIA_SetDelayTime(int lRealHandle, int dwMinMinsecond, int dwMaxMinsecond);


        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_AdjustedWndRect")]
        public static extern int NETMEDIA_AdjustedWndRect(int lRealHandle);
        /// <summary>
        /// lPlay is an int flag rather than a bool, so it passes as a plain 32-bit value. The RA,
        /// TB and PB PlaySound imports have the same shape.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PlaySound")]
        public static extern int NETMEDIA_PlaySound(int lRealHandle, int lPlay);
        /// <summary>音量大小，分级别0~10]</summary>
        /// <param name="lRealHandle">实时监控句柄 </param>
        /// <param name="wVolume">音量大小，取值[0..65535]</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetVolume")]
        public static extern int NETMEDIA_SetVolume(int lRealHandle, ushort wVolume);
        //拉取音频，在打开实时监控前调用
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RequireAudio")]
        public static extern int NETMEDIA_RequireAudio(int lRealHandle);

        /// <summary>
        /// The path is marshaled as an ANSI string, unlike device IDs, which go through
        /// UTF8Marshaler.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_CaptureBMP")]
        public static extern int NETMEDIA_CaptureBMP(int lRealHandle, String szBmpFile);
        /// <summary>
        /// JPEG counterpart of NETMEDIA_CaptureBMP, with the same handle and path marshaling.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_CaptureJPEG")]
        public static extern int NETMEDIA_CaptureJPEG(int lRealHandle, String szJPEGFile);


        /// <summary>
        /// 设置每窗口的句柄
        /// </summary>
        /// <param name="lRealHandle">实时监控句柄</param>
        /// <param name="nIndex">窗口序列号</param>
        /// <param name="hWnd">指定一个窗口的句柄</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetDivHwnd")]
        public static extern int NETMEDIA_SetDivHwnd(int lRealHandle, int nIndex, IntPtr hWnd);
        /// <summary>
        /// 设置每窗口的视频是否播放
        /// </summary>
        /// <param name="lRealHandle">实时监控句柄</param>
        /// <param name="nIndex">窗口序列号</param>
        /// <param name="nPlay">是否播放视频，1 表示播放，0 表示停止</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SetDivPlay")]
        public static extern int NETMEDIA_SetDivPlay(int lRealHandle, int nIndex, int nPlay);
        /// <summary>
        ///  获取视频显示状态
        /// </summary>
        /// <param name="lRealHandle">实时监控句柄</param>
        /// <param name="nIndex">窗口序列号</param>
        /// <param name="nPlay">是否播放视频，1 表示播放，0 表示停止</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_GetDivPlay")]
        public static extern int NETMEDIA_GetDivPlay(int lRealHandle, int nIndex, ref int nPlay);


        /// <summary>
        /// The native side writes the rate into lpFlowRate, so pass an int variable by ref and read
        /// it after the call returns.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_GetFlowRate")]
        public static extern int NETMEDIA_GetFlowRate(int lRealHandle, ref int lpFlowRate);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PtzCtrl")]
        public static extern int NETMEDIA_PtzCtrl(int lRealHandle, int nCommand, int nSpeed, int nParam);

        /// <summary>
        /// Ends a handle obtained from NETMEDIA_OpenRealPlay or NETMEDIA_OpenRealPlay1078. The
        /// stored int should not be passed to any live-view call afterwards.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_CloseRealPlay")]
        public static extern int NETMEDIA_CloseRealPlay(int lRealHandle);
        #endregion

        #region  ***************实时音频***************
        /// <summary>
        /// The RA* imports that follow take the handle written to lpRealHandle here. The explicit
        /// CharSet.Ansi is the same as the default, and szDevIDNO still goes through UTF8Marshaler,
        /// whose directive takes the place of the charset for that parameter.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RAOpenRealAudio", CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_RAOpenRealAudio([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, int nMode, int nCntMode, bool bTransmit, ref int lpRealHandle);
        /// <summary>
        /// szIP and szSession pass as ANSI strings. usPort is 16-bit unsigned, so it covers ports
        /// 0..65535.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RASetRealServer")]
        public static extern int NETMEDIA_RASetRealServer(int lRealHandle, String szIP, ushort usPort, String szSession);
        /// <summary>
        /// Takes FUNRealMsgCB, the same delegate type as the live-view message callback, so one
        /// handler method can be registered for both.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RASetRAudioMsgCallBack")]
        public static extern int NETMEDIA_RASetRAudioMsgCallBack(int lRealHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RAStartRealAudio")]
        public static extern int NETMEDIA_RAStartRealAudio(int lRealHandle);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RAStopRealAudio")]
        public static extern int NETMEDIA_RAStopRealAudio(int lRealHandle);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RAPlaySound")]
        public static extern int NETMEDIA_RAPlaySound(int lRealHandle, int lPlay);
        /// <summary> 音量大小，分级别0~10]</summary>
        /// <param name="lRealHandle">实时音频句柄</param>
        /// <param name="wVolume">音量大小，取值[0..65535]</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RASetVolume")]
        public static extern int NETMEDIA_RASetVolume(int lRealHandle, ushort wVolume);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_RACloseRealAudio")]
        public static extern int NETMEDIA_RACloseRealAudio(int lRealHandle);
        #endregion

        #region ***************实时媒体 短命令***************
        //打开实时监控抓拍的句柄  szDevIDNO在pc端是GUID传回的ID号，nChn是通道号
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNOpenSnapshot")]
        public static extern int NETMEDIA_SNOpenSnapshot(ref int lpSnapshot, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn);
        /// <summary>
        /// Like NETMEDIA_SNOpenSnapshot, but adds ucResolution. It is declared as char, and default
        /// ANSI marshaling converts a char to one byte, so a numeric resolution code up to 0x7F
        /// passes unchanged as (char)n.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNOpenSnapshotEx")]
        public static extern int NETMEDIA_SNOpenSnapshotEx(ref int lpSnapshot, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, Char ucResolution);
        //设置实时监控抓拍句柄流媒体服务器的地址
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNSetRealServer")]
        public static extern int NETMEDIA_SNSetRealServer(int lSnapshotHandle, String szIP, ushort usPort, String szSession);
        //设置实时监控抓拍句柄的状态回调函数，回调数据以字符格式回传
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNSetSnapMsgCB")]
        public static extern int NETMEDIA_SNSetSnapMsgCB(int lSnapshotHandle, IntPtr pUsr, FUNMsgCB fUNMsgCB);
        /// <summary>
        /// Same signature as FUNRealMsgCB but a separate type. C# does not convert between delegate
        /// types, so a FUNRealMsgCB instance needs wrapping before it can go here.
        /// NETMEDIA_SNSetSnapMsgCB and NETMEDIA_QTSetQueryTransparentMsgCB take this type.
        /// </summary>
        public delegate void FUNMsgCB(int nMsg, IntPtr pUsr);
        //设置实时监控抓拍的数据回调函数，回调数据以原始数据格式回传
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNSetSnapDataCB")]
        public static extern int NETMEDIA_SNSetSnapDataCB(int lSnapshotHandle, IntPtr pUsr, FUNDataCB fUNDataCB);
        /// <summary>
        /// pBuf is a bare pointer to nLen native bytes, which Marshal.Copy moves into a managed
        /// array before use.
        /// </summary>
        public delegate void FUNDataCB(IntPtr pBuf, int nLen, int nPos, IntPtr pUsr);
        //发送抓拍文件命令
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNStartSnapshot")]
        public static extern int NETMEDIA_SNStartSnapshot(int lSnapshotHandle);
        //关闭实时监控，不再继续接收响应数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNStopSnapshot")]
        public static extern int NETMEDIA_SNStopSnapshot(int lSnapshotHandle);
        /// <summary>
        /// Releases a handle obtained from NETMEDIA_SNOpenSnapshot or NETMEDIA_SNOpenSnapshotEx.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNCloseSnapshot")]
        public static extern int NETMEDIA_SNCloseSnapshot(int lSnapshotHandle);
        #endregion

        #region ***************媒体服务器定时拍照API***************
        /// <summary>
        /// 创建一个定时抓拍的实例对象函数
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNOpenSnapshotTimer")]
        public static extern int NETMEDIA_SNOpenSnapshotTimer();
        /// <summary>
        /// The snapshot image arrives as a native pointer to nLen bytes, valid only during the
        /// call. Copy them before returning.
        /// </summary>
        public delegate void FUNDataCBTwo(String szDevIDNO, int nChn, IntPtr pBuf, int nLen, IntPtr pUsr);
        /// <summary>
        /// 设置定时抓拍回调函数
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNSetSnapshotTimerDataCB")]
        public static extern int NETMEDIA_SNSetSnapshotTimerDataCB(IntPtr pUsr, FUNDataCBTwo fUNDataCBTwo);
        /// <summary>
        /// 设置抓拍设备及抓拍参数
        /// </summary>
        /// <param name="szDevIDNO">设备标识</param>
        /// <param name="nChn">通道</param>
        /// <param name="nType">抓拍类型 0:定时 1:定距 2:手动 3:紧急事件</param>
        /// <param name="nTimeSecond">定时时间</param>
        /// <param name="nIntervalSecond">抓拍间隔</param>
        /// <param name="nSnapshotNum">抓拍数量</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNSetSnapshotDev")]
        public static extern int NETMEDIA_SNSetSnapshotDev([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, int nType, uint nTimeSecond, uint nIntervalSecond, uint nSnapshotNum);
        /// <summary>
        /// 结束抓拍，停止抓拍回调
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SNStopSnapshotTimer")]
        public static extern int NETMEDIA_SNStopSnapshotTimer();
        #endregion

        /// <summary>
        /// Request and response codes come in pairs, each response being its request plus one: 1
        /// gives 2, 22 gives 23 and 24 gives 25.
        /// </summary>
        public const int CLIENT_MEDIA_MSG_SERVER_ADDR_REQ = 1;
        public const int CLIENT_MEDIA_MSG_SERVER_ADDR_RESP = 2;
        public const int CLIENT_MEDIA_MSG_ANALYADDR_SERVER_ADDR_REQ = 22;// 分辨率服务解析流地址
        public const int CLIENT_MEDIA_MSG_ANALYADDR_SERVER_ADDR_RESP = 23;
        public const int CLIENT_MEDIA_MSG_INTERCOM_SERVER_ADDR_REQ = 24;// 语音对讲解析流地址
        public const int CLIENT_MEDIA_MSG_INTERCOM_SERVER_ADDR_RESP = 25;

        /// <summary>
        /// After uID, three ANSI strings take 40 + 40 + 32 bytes. ucChannel is an sbyte, so
        /// channels here run -128..127, where the other structs use int. NETCLIENT_MCAddFtpTask1078
        /// takes this item by ref with ucVersion and ucRunNow as separate arguments, the same three
        /// parts that JT_FTP_DOWNLOAD_JOB_ADD_REQ groups together.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_ITEM
        {
            public uint uID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szStorageServerIDNO;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szDevIDNO;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szPlate;
            public byte ucColor;
            public sbyte ucChannel;
            public SYSTEMTIME stStartTime;
            public SYSTEMTIME stEndTime;
            public UInt64 lluAlarm;
            public byte ucResourceType;
            public byte ucStreamType;
            public byte ucStorage;
            public byte ucNetworkSelected;
            public byte ucJobState;
        }
        /// <summary>
        /// Item contains a UInt64, so default layout aligns it to 8. That puts it at offset 8,
        /// leaving 6 padding bytes after ucRunNow.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_ADD_REQ
        {
            public byte ucVersion;
            public byte ucRunNow;
            public JT_FTP_DOWNLOAD_JOB_ITEM Item;
        }
        /// <summary>
        /// The ADD, CONTROL and DEL responses share this two-byte layout of ucVersion at 0 and
        /// ucError at 1, so one reader fits all three.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_ADD_RESP
        {
            public byte ucVersion;
            public byte ucError;
        }
        /// <summary>
        /// ucVersion sits at 0, ucControlCode at 1, nIDCount at 4 and the single inline uIDs slot
        /// at 8, for 12 bytes. Only one ID travels in this layout, whatever nIDCount says.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_CONTROL_REQ
        {
            public byte ucVersion;
            public byte ucControlCode;
            public int nIDCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] uIDs;
        }
        public struct JT_FTP_DOWNLOAD_JOB_CONTROL_RESP
        {
            public byte ucVersion;
            public byte ucError;
        }
        /// <summary>
        /// ucVersion sits at 0 and nIDCount at 4, followed by one inline ID at 8, for 12 bytes. The
        /// count and ID slot sit at the same offsets as in JT_FTP_DOWNLOAD_JOB_CONTROL_REQ.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_DEL_REQ
        {
            public byte ucVersion;
            public int nIDCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public int[] uIDs;
        }
        public struct JT_FTP_DOWNLOAD_JOB_DEL_RESP
        {
            public byte ucVersion;
            public byte ucError;
        }
        /// <summary>
        /// A single 40-byte inline ANSI ID that keeps at most 39 bytes of text.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_DEVINFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szDevIDNO;
        }
        /// <summary>
        /// Pack = 4 caps alignment at 4, so lluAlarm starts on the next 4-byte boundary rather than
        /// an 8-byte one. ucPageSize is followed by 3 padding bytes before nDeviceCount, and a
        /// single 40-byte Devices entry sits inline at the end.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_REQ
        {
            public byte ucVersion;
            public SYSTEMTIME stStartTime;
            public SYSTEMTIME stEndTime;
            public UInt64 lluAlarm;
            public int uChannels;
            public int uPageIndex;
            public byte ucPageSize;
            public int nDeviceCount;
            public JT_FTP_DOWNLOAD_JOB_QUERY_DEVINFO Devices;
        }
        /// <summary>
        /// ucVersion sits at 0, ucError at 1 and uTotal at 4, and the byte array fills 8..250. 243
        /// is three times the 81-byte size of JT_FTP_STORAGE_SERVER_INFO, which is 1 + 40 + 40
        /// byte-aligned bytes. ucJobRecordCount follows at 251, and Items starts at 252 because
        /// Pack = 4 holds its alignment to 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_RESP
        {
            public byte ucVersion;
            public byte ucError;
            public int uTotal;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 243)]
            public byte[] JT_FTP_STORAGE_SERVER_INFO;
            public byte ucJobRecordCount;
            public JT_FTP_DOWNLOAD_JOB_ITEM Items;
        }
        /// <summary>
        /// Its fields sit at 0, 1 and 4, the same offsets as the first three fields of
        /// JT_FTP_DOWNLOAD_JOB_QUERY_RESP, for 8 bytes.
        /// </summary>
        public struct JT_FTP_DOWNLOAD_JOB_QUERY_RESP1
        {
            public byte ucVersion;
            public byte ucError;
            public int uTotal;
        }
        /// <summary>
        /// One flag byte and two 40-byte ANSI strings, with only byte alignment, make 81 bytes and
        /// no padding.
        /// </summary>
        public struct JT_FTP_STORAGE_SERVER_INFO
        {
            public byte ucValid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szStorageServerIDNO;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
            public string szStorageServerName;
        }

        /// <summary>
        /// Imported from libnetclient.dll, not libnetmedia.dll. It states StdCall, which is what
        /// the Winapi default gives the other three FTP imports on Windows. The request goes by
        /// ref, while bufferSize is a separate UInt32 the caller supplies. The NetApi.FUNDownDataCB
        /// instance must stay referenced while native code may still call it.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCGetFtpTask1078", CallingConvention = CallingConvention.StdCall)]
        public static extern int NETCLIENT_MCGetFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_QUERY_REQ pDevFtpGetTask1078, UInt32 bufferSize, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCDelFtpTask1078")]
        public static extern int NETCLIENT_MCDelFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_DEL_REQ pDevFtpDelTask1078, UInt32 bufferSize, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCUpdataFtpTask1078")]
        public static extern int NETCLIENT_MCUpdataFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_CONTROL_REQ pDevFtpUpataTask1078, UInt32 bufferSize, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle);
        /// <summary>
        /// The ucVersion and ucRunNow defaults of 1 are compiled into each call site that omits
        /// them.
        /// </summary>
        [DllImport("libnetclient.dll", EntryPoint = "NETCLIENT_MCAddFtpTask1078")]
        public static extern int NETCLIENT_MCAddFtpTask1078(ref JT_FTP_DOWNLOAD_JOB_ITEM pDevFtpAddTask1078, IntPtr pUsr, NetApi.FUNDownDataCB pfnDownData, ref int lpHandle, byte ucVersion = 1, byte ucRunNow = 1);
        /// <summary>
        /// 以一种搜索方式开始起始搜索动作，搜索条件按照磁盘类型进行搜索，目前支持磁盘有：主备存储器;
        /// </summary>
        /// <param name="lSearchHandle">搜寻文件的句柄，内部将根据句柄进行区分</param>
        /// <param name="nYear">查询搜索文件的年</param>
        /// <param name="nMonth">查询搜索文件的月</param>
        /// <param name="nDay">查询搜索文件的日</param>
        /// <param name="nRecType">查询录像文件类型：0全部+报警,1定时,2移动报警,3报警,4遮挡报警,5GPSG传感器报警,6定距抓拍,7定时抓拍;255 全部</param>
        /// <param name="nChn">指定查询哪个通道的录像，取值[0...CHN_COUNT-1]，-1为所有通道</param>
        /// <param name="nBegTime">查找哪个时间段文件的起始时间点，单位：秒</param>
        /// <param name="nEndTime">查找哪个时间段文件的截至时间点，单位：秒</param>
        /// <param name="nDiskType">磁盘类型，0主盘，1备盘</param>
        /// <param name="nAlarmType">录像类型，0全部录像，1只查询报警录像</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchFileOnDisk")]
        public static extern int NETMEDIA_SFStartSearchFileOnDisk(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, int nDiskType = 1, int nAlarmType = 0);
        /// <summary>
        ///  打开文件搜寻句柄，准备开始搜索符合条件的文件列表
        /// </summary>
        /// <param name="lpSearchHandle">当前搜索的句柄，调用后此句柄将会保存搜索到的文件结果，由用户保存此句柄</param>
        /// <param name="szDevIDNO">设备ID号</param>
        /// <param name="nLocation">录像文件存储的位置：0本地DVR存储，1为FTP，2为平台</param>
        /// <param name="nAttributenFile">录像文件的保存属性（由流服务器定义意义），一般为 0I文件，1为B文件，2为H相关文件；</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFOpenSrchFile")]
        public static extern int NETMEDIA_SFOpenSrchFile(ref int lpSearchHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nLocation, int nAttributenFile);
        /// <summary>
        /// Adds iDownType to NETMEDIA_SFOpenSrchFile. NETMEDIA_DFStartDownFileEx takes a download
        /// type as well, so the value chosen at search time has to be kept for that call.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFOpenSrchFileEx")]
        public static extern int NETMEDIA_SFOpenSrchFileEx(ref int lpSearchHandle, String szDevIDNO, int nLocation, int nAttributenFile, int iDownType);
        //在搜索文件句柄挂载搜索回调函数，由用户判断是否中断搜索文件。
        /// <summary>
        /// 设置搜寻文件句柄回调函数，由用户判断是否中断搜寻文件，此回调函数设置为空，将会导致无法设置搜索文件结果回调函数，
        /// 并且搜索文件的结果通过状态回调函数返回而不是通过数据回调函数返回。
        /// </summary>
        /// <param name="lTalkbackHandle">搜寻文件句柄</param>
        /// <param name="szIP">搜寻服务器IP地址</param>
        /// <param name="usPort">搜寻服务器端口</param>
        /// <param name="szSession">搜寻设备Session</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetRealServer")]
        public static extern int NETMEDIA_SFSetRealServer(int lTalkbackHandle, String szIP, ushort usPort, String szSession);

        /// <summary>
        /// Message callback with an extra nParam, shared by the search handle
        /// (NETMEDIA_SFSetSearchMsgCB) and the download handle (NETMEDIA_DFSetDFileMsgCB). The
        /// CodeError enum below lists download nParam values.
        /// </summary>
        public delegate void FUNMsgCBTwo(int nMsg, int nParam, IntPtr pUsr);
        //设置搜寻状态通知回调函数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetSearchMsgCB")]
        public static extern int NETMEDIA_SFSetSearchMsgCB(int lSearchHandle, IntPtr pUsr, FUNMsgCBTwo fUNMsgCBTwo);
        /// <summary>
        /// The native side writes into lpMsg and lpParam the same kind of pair that FUNMsgCBTwo
        /// delivers, so both must be int variables passed by ref.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFGetSearchMsg")]
        public static extern int NETMEDIA_SFGetSearchMsg(int lSearchHandle, ref int lpMsg, ref int lpParam);

        /// <summary>
        /// Registers a FUNFileCB on a search handle; the DAT variant,
        /// NETMEDIA_SFSetSearchFileDatCB, takes the same delegate type.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetSearchFileCB")]
        public static extern int NETMEDIA_SFSetSearchFileCB(int lSearchHandle, IntPtr pUsr, FUNFileCB fUNFileCB);
        //开始起始搜索动作，搜索结果以数据回调方式回调给用户，搜索条件暂时支持通道，录像文件类型，日，时间范围，录像类型;
        //录像类型暂时支持全部和报警类型
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchFile")]
        public static extern int NETMEDIA_SFStartSearchFile(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, int nAlarmType = 0);
        /// <summary>
        /// The arguments of NETMEDIA_SFStartSearchFile, plus lluAlarm and three byte selectors
        /// before nAlarmType. nAlarmType keeps its default of 0 only when a call stops at
        /// ucStorageType.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchFile1078")]
        public static extern int NETMEDIA_SFStartSearchFile1078(int lSearchHandle, int nYear, int nMonth, int nDay, int nRecType, int nChn, int nBegTime, int nEndTime, ulong lluAlarm, byte ucRecType, byte ucStreamType, byte ucStorageType, int nAlarmType = 0);
        /// <summary>
        /// Spans two dates, the start date with nBegTime and the end date with nEndTime, so a
        /// search can cross midnight. For example, 23:00 to 01:00 the next day is nBegTime 82800 on
        /// day one and nEndTime 3600 on day two, which the single-day NETMEDIA_SFStartSearchFile
        /// cannot express.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchFileEx")]
        public static extern int NETMEDIA_SFStartSearchFileEx(int lSearchHandle, int nYearS, int nMonthS, int nDayS, int nBegTime, int nYearE, int nMonthE, int nDayE, int nEndTime, int nRecType, int nChn, int nAlarmType = 0);
        //设置搜寻文件的筛选条件
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetSearchParam")]
        public static extern int NETMEDIA_SFSetSearchParam(int lSearchHandle, int nParamType);
        //停止一次搜寻动作，不影响下一次搜寻
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStopSearchFile")]
        public static extern int NETMEDIA_SFStopSearchFile(int lSearchHandle);

        /// <summary>
        /// Releases the handle from NETMEDIA_SFOpenSrchFile or NETMEDIA_SFOpenSrchFileEx; stopping
        /// a search alone is done by NETMEDIA_SFStopSearchFile.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFCloseSearchFile")]
        public static extern int NETMEDIA_SFCloseSearchFile(int lSearchHandle);



        //设置搜索录像日期回调函数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetSearchRecDateCB")]
        public static extern int NETMEDIA_SFSetSearchRecDateCB(int lpSearchHandle, IntPtr pUsr, FUNMsgRecDateCB FunRecDateCB);
        //搜索指定月,指定通道有录像的日期
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchRecFileDate1078")]
        public static extern int NETMEDIA_SFStartSearchRecFileDate1078(int lSearchHandle, int nYear, int nMonth, int nRecType = 0);
        /// <summary>
        /// nMsg is uint here, unlike the int nMsg of the other message callbacks. A native -1
        /// therefore arrives as 4294967295, and the signed NETMEDIA_REAL_MSG_* codes match only
        /// after casting nMsg to int.
        /// </summary>
        public delegate void FUNMsgRecDateCB(uint nMsg, IntPtr pUsr);
        /// <summary>
        /// Takes nChn, which NETMEDIA_SFStartSearchRecFileDate1078 lacks; nRecType has no default
        /// here.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchRecDate")]
        public static extern int NETMEDIA_SFStartSearchRecDate(int lSearchHandle, int nYear, int nMonth, int nChn, int nRecType);

        //用户打开录像文件下载句柄 nAttribute文件属性，对应I、B、H的文件类型进行打开
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFOpenDownFile")]
        public static extern int NETMEDIA_DFOpenDownFile(ref int lpDownHandle, int nAttribute);
        /// <summary>
        /// Sets the server for a download handle from NETMEDIA_DFOpenDownFile, with IP and session
        /// as ANSI strings.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFSetRealServer")]
        public static extern int NETMEDIA_DFSetRealServer(int lDownHandle, String szIP, ushort usPort, String szSession);
        /// <summary>
        /// Download messages use FUNMsgCBTwo. NETMEDIA_DOWNLOAD_FILE_MSG below names the nMsg
        /// values, and CodeError names the failure values of nParam.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFSetDFileMsgCB")]
        public static extern int NETMEDIA_DFSetDFileMsgCB(int lDownHandle, IntPtr pUsr, FUNMsgCBTwo fUNMsgCBTwo);

        //用户也可以主动去获取下载结果通知（非回调方式）
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFGetDFileMsg")]
        public static extern int NETMEDIA_DFGetDFileMsg(int lDownHandle, ref int lpMsg, ref int lpParam);
        /// <summary>
        /// 获取当前流量
        /// </summary>
        /// <param name="lDownHandle">录像文件下载句柄</param>
        /// <param name="lpFlowRate">当前的流量，单位Byte/S</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFGetFlowRate")]
        public static extern int NETMEDIA_DFGetFlowRate(int lDownHandle, ref int lpFlowRate);
        /// <summary>
        /// 对录像文件下载句柄挂载下载数据回调函数
        /// </summary>
        /// <param name="lDownHandle">录像文件下载句柄</param>
        /// <param name="pFile">用户提供缓冲区用于盛放录像数据文件的内存地址信息结构体</param>
        /// <param name="szDownFile">需要保存下载文件的本地路径</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFStartDownFile")]
        public static extern int NETMEDIA_DFStartDownFile(int lDownHandle, IntPtr pFile, String szDownFile);
        /// <summary>
        /// 启动录像下载
        /// </summary>
        /// <param name="lDownHandle">搜寻文件需要保存下载文件的本地路径</param>
        /// <param name="pFile">用户提供缓冲区用于盛放录像数据文件的内存地址信息结构体</param>
        /// <param name="szDownFile">需要保存下载文件的本地路径</param>
        /// <param name="iDownType">下载类型，0:存储器下载，1:流服务器缓存下载 此参数需要由调用NETMEDIA_StartSearchFileEx接口时确定</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFStartDownFileEx")]
        public static extern int NETMEDIA_DFStartDownFileEx(int lDownHandle, IntPtr pFile, String szDownFile, int iDownType);
        //停止一个录像文件下载动作，销毁录像文件下载句柄将会停止下载
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFStopDownFile")]
        public static extern int NETMEDIA_DFStopDownFile(int lDownHandle);
        /// <summary>
        /// Releases the handle from NETMEDIA_DFOpenDownFile; stopping a download alone is done by
        /// NETMEDIA_DFStopDownFile.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFCloseDownFile")]
        public static extern int NETMEDIA_DFCloseDownFile(int lDownHandle);

        //语音对讲的打开 
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBOpenTalkback")]
        public static extern int NETMEDIA_TBOpenTalkback([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, int nCntMode, ref int lpTalkbackHandle);
        /// <summary>
        /// Sets the server for the talkback handle written by NETMEDIA_TBOpenTalkback.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBSetRealServer")]
        public static extern int NETMEDIA_TBSetRealServer(int lTalkbackHandle, String szIP, ushort usPort, String szSession);
        /// <summary>
        /// Takes FUNRealMsgCB, the same delegate type as the live-view and broadcast message
        /// callbacks.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBSetTalkbackMsgCallBack")]
        public static extern int NETMEDIA_TBSetTalkbackMsgCallBack(int lTalkbackHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);
        // 设置语音对讲的压缩格式
        // 参数
        // lTalkbackHandle 语音对讲句柄
        // nAudioCodec  语音压缩格式 0：PCM 1：ADPCM
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBSetTalkbackAudioCodec")]
        public static extern int NETMEDIA_TBSetTalkbackAudioCodec(int lTalkbackHandle, int nAudioCodec);
        /// <summary>
        /// Starts the handle that was opened and configured by the TB calls above.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBStartTalkback")]
        public static extern int NETMEDIA_TBStartTalkback(int lTalkbackHandle);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBStopTalkback")]
        public static extern int NETMEDIA_TBStopTalkback(int lTalkbackHandle);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBPlaySound")]
        public static extern int NETMEDIA_TBPlaySound(int lTalkbackHandle, int lPlay);
        /// <summary> 音量大小，分级别0~10]</summary>
        /// <param name="lTalkbackHandle">语音对讲句柄</param>
        /// <param name="wVolume">音量大小，取值[0..65535]</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBSetVolume")]
        public static extern int NETMEDIA_TBSetVolume(int lTalkbackHandle, ushort wVolume);
        /// <summary>
        /// Releases the handle from NETMEDIA_TBOpenTalkback. The relay-mode handle from
        /// NETMEDIA_TBOpenTalkbackTran has its own close call, NETMEDIA_TBCloseTalkbackTran.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBCloseTalkback")]
        public static extern int NETMEDIA_TBCloseTalkback(int lTalkbackHandle);
        /// <summary>
        /// Values for NETMEDIA_PBSetPlayType, also listed in GPSPlayTpyeEnum below. 18 and 19 are
        /// further download types that the enum does not include.
        /// </summary>
        public const int MEDIA_DOWNLOAD_TYPE_PLAYBACK = 5;//录像文件回放
        public const int MEDIA_DOWNLOAD_TYPE_PLAYBACK_1078 = 10;
        public const int MEDIA_DOWNLOAD_TYPE_REC_PLAYBACK_DAT = 29;
        // 语音对讲  下载录像  下载音频 回放录像  回放音频
        public const int MEDIA_DOWNLOAD_TYPE_REC_SERACH_AUDIO = 18;  // 由语音对讲和下载录像搜索录像
        public const int MEDIA_DOWNLOAD_TYPE_REC_DOWN_AUDIO = 19;  // 由语音对讲和下载录像下载录像
        /// <summary>
        /// Positive 111, unlike the negative NETMEDIA_REAL_MSG_* codes, so a handler that only
        /// looks at negative codes never sees it.
        /// </summary>
        public const int NETMEDIA_REAL_MSG_USER_NETWORK_TRAFFIC_LIMITED = 111;// （浏览程序）普通用户上下行总的网络流量超过限制值

        /// <summary>
        /// Registered through NETMEDIA_SFSetSearchDataCB. data points to nDataLen native bytes,
        /// which have to be copied with Marshal.Copy.
        /// </summary>
        public delegate void FUNDataCBDatDate(IntPtr data, int nDataLen, int nDataType, IntPtr pUsr);
        //按照DAT格式在线文件搜索 以通道和磁盘号为大类在线查询
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchFileDatSystem")]
        public static extern int NETMEDIA_SFStartSearchFileDatSystem(int lSearchHandle, int year, int nMonth, int nDay, int nBegTime, int nEndTime, int nChn, int nRecType,
            int nDiskType = 0, int nDiskNum = 0, ulong alarmTypeL = 0xFFFFFFFF, ulong alarmTypeH = 0xFFFFFFFF);
        /// <summary>
        /// Uses FUNFileCB, the same delegate type as NETMEDIA_SFSetSearchFileCB, so one handler
        /// method fits both registrations.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetSearchFileDatCB")]
        public static extern int NETMEDIA_SFSetSearchFileDatCB(int lSearchHandle, IntPtr pUser, FUNFileCB fUNFileCB);
        //DAT格式录像回放
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_DFStartDownFileDatSystem")]
        public static extern int NETMEDIA_DFStartDownFileDatSystem(int lSearchHandle, IntPtr pFile, String szDownFile);
        /// <summary>
        /// Has no nPlayChannel, unlike NETMEDIA_PBStartPlaybackEx. The default buffer of 1024 ×
        /// 1024 × 2 = 2,097,152 bytes is the same in both and is compiled into each call site that
        /// omits it.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStartPlaybackDatSystem")]
        public static extern int NETMEDIA_PBStartPlaybackDatSystem(int lSearchHandle, IntPtr pFile, int nBegMinSecond, int nEndMinSecond,
            bool bPlayOnlyIFrame, IntPtr hWnd, bool bPriorRGB16 = false, uint nBufferSize = 1024 * 1024 * 2);


        //按照DAT格式在线日期搜索 以通道和磁盘号为大类在线查询
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFStartSearchRecDateDatSystem")]
        public static extern int NETMEDIA_SFStartSearchRecDateDatSystem(int lSearchHandle, int nYear, int nMonth, int nDiskType, int nDiskNum, int nStreamType, int nRecType);
        /// <summary>
        /// Registers the FUNDataCBDatDate delegate on a search handle, so its instance must stay
        /// referenced while native code may still call it.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_SFSetSearchDataCB")]
        public static extern int NETMEDIA_SFSetSearchDataCB(int lSearchHandle, IntPtr pUser, FUNDataCBDatDate fUNFileCB);


        #region 语音对讲转传方式
        //打开语音对讲的句柄 打开后发送查询请求，然后状态发成功建立链接
        //szDevIDNO 设备验证串，对讲设备时有效，默认由VSS转交到设备中的验证格式[20111206]
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBOpenTalkbackTran")]
        public static extern int NETMEDIA_TBOpenTalkbackTran([MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn, int nCntMode, ref int lpTalkbackHandle);
        //监控音频回调函数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBSetAudioDataCB")]
        public static extern int NETMEDIA_TBSetAudioDataCB(int lTalkbackHandle, IntPtr pUsr, FUNAudioDataCB fUNAudioDataCB);
        //VSS中转模式在线状态下转传对讲终端音频数据
        //VSS中转模式下直接可以根据得到的音频数据转到前端设备进行对讲解码播放
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBInputAudioData")]
        public static extern int NETMEDIA_TBInputAudioData(int lTalkbackHandle, byte[] pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp);
        //关闭语音对讲
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_TBCloseTalkbackTran")]
        public static extern int NETMEDIA_TBCloseTalkbackTran(int lTalkbackHandle);

        /// <summary>
        /// 通过GPS服务器获取媒体服务器的IP和端口
        /// </summary>
        /// <param name="szSession">通过login后的，返回的guid</param>
        /// <param name="szServerIP">GPS服务器IP</param>
        /// <param name="nServerPort">GPS服务器端口</param>
        /// <param name="nReqType">请求类型：0-播放（视频）；1-下载</param>
        /// <param name="nRespType">数据类型：0-视频/音频；1-KS数据；2-对讲音频</param>
        /// <param name="nMediaType">媒体类型，文件搜索下载的时候调用，0为PSF标准文件，1为DAT系统文件</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_GetServerAddress")]
        public static extern int NETMEDIA_GetServerAddress(String szSession, String szServerIP, int nServerPort, int nReqType, int nRespType, int nMediaType, ref GPSServerAddr_S pSrvAddr);
        #endregion 语音对讲转传结束
        #region[广播]
        //广播的打开端口
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCOpenBroadcast")]
        public static extern int NETMEDIA_BCOpenBroadcast(ref int lpBroadcastHandle);
        //设置广播服务器地址
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCSetRealServer")]
        public static extern int NETMEDIA_BCSetRealServer(int lBroadcastHandle, String szIP, ushort usPort, string szSession);
        //广播回调函数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCSetBroadcastMsgCallBack")]
        public static extern int NETMEDIA_BCSetBroadcastMsgCallBack(int lBroadcastHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);
        //开始语音广播
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCStartBroadcast")]
        public static extern int NETMEDIA_BCStartBroadcast(int lBroadcastHandle);
        //停止语音广播
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCStopBroadcast")]
        public static extern int NETMEDIA_BCStopBroadcast(int lBroadcastHandle);

        //对讲语音广播结束
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCAddDevice")]
        public static extern int NETMEDIA_BCAddDevice(int lBroadcastHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn);
        /// <summary>
        /// Takes the same UTF-8 device ID and channel pair as NETMEDIA_BCAddDevice.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCDelDevice")]
        public static extern int NETMEDIA_BCDelDevice(int lBroadcastHandle, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO, int nChn);
        /// <summary>
        /// Releases the handle written by NETMEDIA_BCOpenBroadcast.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCCloseBroadcast")]
        public static extern int NETMEDIA_BCCloseBroadcast(int lBroadcastHandle);

        /// <summary>
        /// Audio arrives as a native pointer to nFrameLen bytes, valid only during the call.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_BCSetAudioDataCB")]
        public static extern int NETMEDIA_BCSetAudioDataCB(int lTalkbackHandle, IntPtr pUsr, FUNAudioDataCB fUNAudioDataCB);
        /// <summary>
        /// Same parameters as FUNRealDataCB but a distinct delegate type, taken by
        /// NETMEDIA_TBSetAudioDataCB and NETMEDIA_BCSetAudioDataCB. The opposite direction,
        /// NETMEDIA_TBInputAudioData, takes a managed byte[] that is pinned for the call, so
        /// nFrameLen must not exceed the array's length.
        /// </summary>
        public delegate void FUNAudioDataCB(IntPtr pFrameBuf, int nFrameLen, int nFrameType, ulong llFrameStamp, IntPtr pUsr);
        #endregion
        /********************************************************************************
		***************云媒体新文件下载API接口***************
		*******************************************************************************/
        // 录像回放API结构定义
        public struct PBPwdParam
        {
            /// <summary>
            /// nPwdType sits at 0 and szParam fills 16 inline ANSI bytes at 4..19, for 20 bytes;
            /// szParam keeps at most 15 bytes of text. NETMEDIA_PBGetPasswordParam takes it by ref
            /// and fills it in.
            /// </summary>
            public int nPwdType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            public String szParam;
        }

        /// <summary>
        /// Reads into a PBPwdParam variable passed by ref; its values are in the managed fields
        /// once the call returns.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBGetPasswordParam")]
        public static extern int NETMEDIA_PBGetPasswordParam(int lPlaybackHandle, ref PBPwdParam lpPwdParam);
        /// <summary>
        /// The password travels as an ANSI string.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPassword")]
        public static extern int NETMEDIA_PBSetPassword(int lPlaybackHandle, String szPassword);

        //设置录像文件回放的一些播放模式，语法流回放，修改时间回放单位，回放加回放速度等
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayType")]
        public static extern int NETMEDIA_PBSetPlayType(int PlaybackHandle, int MEDIA_DOWNLOAD_TYPE);
        //设置GB28181标准回放播放速度
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayParam")]
        public static extern int NETMEDIA_PBSetPlayParam(int lPlaybackHandle, int nPlayType1078, int nPlayTimes1078);
        //回放句柄打开文件
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBOpenPlayBack")]
        public static extern int NETMEDIA_PBOpenPlayBack(ref int lpPlaybackHandle);
        //设置回放服务器地址
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetRealServer")]
        public static extern int NETMEDIA_PBSetRealServer(int lPlaybackHandle, String szIP, ushort usPort, String szSession);
        //设置回放事件回调
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayMsgCallBack")]
        public static extern int NETMEDIA_PBSetPlayMsgCallBack(int lPlaybackHandle, IntPtr pUsr, FUNRealMsgCB fUNRealMsgCB);

        //获取播放数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBGetPlayMsg")]
        public static extern int NETMEDIA_PBGetPlayMsg(int lPlaybackHandle, ref int lpMsg);
        /// <summary>
        /// 带nPlayChannel的是指文件中通道，不带的话为视频格式默认的通道 例如1078H264格式的回放是直接在格式头指定通道。
        /// </summary>
        /// <param name="pFile">文件地址指针</param>
        /// <param name="nPlayChannel">播放的视频文件通道 在H264等格式文件不需要指定通道</param>
        /// <param name="nBegMinSecond">文件播放开始时间  在H264等格式文件不需要指定通道</param>
        /// <param name="nEndMinSecond">文件播放截至时间  在H264等格式文件不需要指定通道</param>
        /// <param name="bPlayOnlyIFrame">只播放关键帧</param>
        /// <param name="hWnd">窗口句柄，用于播放RGB格式图片的窗口句柄； 如果发送回去的视频是YUV格式，直接用IntPtr播放是灰图的话请传入其他窗口的句柄</param>
        /// <param name="bPriorRGB16">该窗口数据是否优先转为16位RGB格式，适用于窗口绘图速度较慢情形。目前只支持YUV格式</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStartPlayback")]
        public static extern int NETMEDIA_PBStartPlayback(int lPlaybackHandle, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, IntPtr hWnd, bool bPriorRGB16 = false);
        /// <summary>
        /// The arguments of NETMEDIA_PBStartPlayback plus nBufferSize, which defaults to 2,097,152
        /// bytes (1024 × 1024 × 2).
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStartPlaybackEx")]
        public static extern int NETMEDIA_PBStartPlaybackEx(int lPlaybackHandle, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, IntPtr hWnd, bool bPriorRGB16 = false, uint nBufferSize = 1024 * 1024 * 2);
        /// <summary>
        /// The planes are declared as native pointers. The stride and size arguments describe the
        /// native layout.
        /// </summary>
        public delegate void DecCBFun(IntPtr pY, int nYStride, IntPtr pU, IntPtr pV, int nUVStride, int nWidth, int nHeight, ulong nStamp, int nType, IntPtr pUsr);

        /// <summary>
        /// DecCBFun has the same parameters as FUNRealDecCB but is a separate type, so a handler
        /// written for live view must be wrapped in a DecCBFun instance here.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetDecCallBack")]
        public static extern int NETMEDIA_PBSetDecCallBack(int lPlaybackHandle, IntPtr pUsr, DecCBFun DecFun);
        /// <summary>
        ///  启用马赛克
        /// </summary>
        /// <param name="nFlag">1-马赛克；0-无马赛克；2-局部马赛克；3-局部马赛克（停止回放时清除掉马赛克）。注意：局部马赛克，马赛克框为设置的马赛克参数对应的中心位置。</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetMosaicFlag")]
        public static extern int NETMEDIA_PBSetMosaicFlag(int lPlaybackHandle, int nFlag = 1);
        /// <summary>
        /// 设置马赛克级别 取值范围5-20 5最高级别 20最低级别
        /// </summary>
        /// <param name="nLevel">马赛克级别 取值范围[5-20] 5-马赛克最清楚  20-马赛克最模糊</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetMosaicLevel")]
        public static extern int NETMEDIA_PBSetMosaicLevel(int lPlaybackHandle, int nLevel = 5);
        /// <param name="fLeftTopHeightScale">取值范围[0 , 1]左上点 纵坐标 与整幅图像高度的比例系数</param>
        /// <param name="fLeftTopWidthScale">取值范围[0 , 1] 左上点 横坐标 与整幅图像宽度的比例系数</param>
        /// <param name="fRightBottomHeightScale">取值范围[0 , 1] 右下点 纵坐标 与整幅图像高度的比例系数</param>
        /// <param name="fRightBottomWidthScale">取值范围[0 , 1] 右下点 横坐标 与整幅图像宽度的比例系数 </param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetMosaicAreaScale")]
        public static extern int NETMEDIA_PBSetMosaicAreaScale(int lPlaybackHandle, float fLeftTopHeightScale, float fLeftTopWidthScale, float fRightBottomHeightScale, float fRightBottomWidthScale);
        //停止录像文件的回放，不再接收回放数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStopPlayback")]
        public static extern int NETMEDIA_PBStopPlayback(int lPlaybackHandle);
        //开始接收录像下载文件
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStartDown")]
        public static extern int NETMEDIA_PBStartDown(int lPlaybackHandle, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, String pSaveFile, bool bResumeDown = false);
        /// <summary>
        /// Stops a download started with NETMEDIA_PBStartDown on the same playback handle.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStopDown")]
        public static extern int NETMEDIA_PBStopDown(int lPlaybackHandle);

        /// <summary>
        /// Same argument list as NETMEDIA_PBStartDown, including the bResumeDown default of false,
        /// and paired with NETMEDIA_PBStopDownDat.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStartDownDat")]
        public static extern int NETMEDIA_PBStartDownDat(int lPlaybackHandle, IntPtr pFile, int nPlayChannel, int nBegMinSecond, int nEndMinSecond, bool bPlayOnlyIFrame, String pSaveFile, bool bResumeDown = false);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBStopDownDat")]
        public static extern int NETMEDIA_PBStopDownDat(int lPlaybackHandle);

        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBAdjustedWndRect")]
        public static extern int NETMEDIA_PBAdjustedWndRect(int lPlaybackHandle);
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBFlashWnd")]
        public static extern int NETMEDIA_PBFlashWnd(int lPlaybackHandle);

        /// <summary>
        /// The rate is written into lpFlowRate, an int passed by ref.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBGetFlowRate")]
        public static extern int NETMEDIA_PBGetFlowRate(int lPlaybackHandle, ref int lpFlowRate);
        /// <summary>
        /// Same int-flag shape as NETMEDIA_PlaySound, here for a playback handle.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBPlaySound")]
        public static extern int NETMEDIA_PBPlaySound(int lPlaybackHandle, int lPlay);
        /// <summary> 音量大小，分级别0~10]</summary>
        /// <param name="lPlaybackHandle">实时播放句柄</param>
        /// <param name="wVolume">音量大小，取值[0..65535]</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetVolume")]
        public static extern int NETMEDIA_PBSetVolume(int lPlaybackHandle, ushort wVolume);

        /// <summary>
        /// Takes a bool, marshaled as a 4-byte BOOL, unlike the int lPlay flag of
        /// NETMEDIA_PBPlaySound.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBPause")]
        public static extern int NETMEDIA_PBPause(int lPlaybackHandle, bool bPause);
        //设置播放速度，关键帧回放时生效
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayRate")]
        public static extern int NETMEDIA_PBSetPlayRate(int lPlaybackHandle, int nRate);
        //设置播放的起始时间
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayTime")]
        public static extern int NETMEDIA_PBSetPlayTime(int lPlaybackHandle, int nMinSecond);
        //如果nMinSecond不为 -1说明要进行跳回播放被跳回时间小于nMinSecond前5s需要从关键帧开始播放
        //强制播放I帧
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayIFrame")]
        public static extern int NETMEDIA_PBSetPlayIFrame(int lPlaybackHandle, bool bIFrame);
        /// <summary>
        /// Registers FUNDecRecUserDataCB on a playback handle. The delegate instance must stay
        /// referenced while playback can still call it.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetUsrDataCallBack")]
        public static extern int NETMEDIA_PBSetUsrDataCallBack(int lPlaybackHandle, IntPtr pUsr, FUNDecRecUserDataCB funDec);
        /// <summary>
        /// Adds u64Pts to the FUNDecUsrDataCB parameters. pUsrData points to nDataLen native bytes,
        /// which must be copied before use.
        /// </summary>
        public delegate void FUNDecRecUserDataCB(IntPtr pUsrData, int nDataLen, int nDataType, ulong u64Pts, IntPtr pUsr);
        //历史回放快进功能
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetPlayFast")]
        public static extern int NETMEDIA_PBSetPlayFast(int lPlaybackHandle, int nPlayFastTimes);
        //历史回放快退功能
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetBackTimes")]
        public static extern int NETMEDIA_PBSetBackTimes(int lHandle, int nBackTimes);
        //回放I帧退功能
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBSetIFrameBack")]
        public static extern int NETMEDIA_PBSetIFrameBack(int lPlaybackHandle, int nIFrameBackTimess);
        //取到当前播放时间
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBGetPlayTime")]
        public static extern int NETMEDIA_PBGetPlayTime(int lPlaybackHandle, ref int lpMinSecond);
        //取到当前下载百分比
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBGetDownTime")]
        public static extern int NETMEDIA_PBGetDownTime(int lPlaybackHandle, ref int lpMinSecond);

        /// <summary>
        /// Playback counterpart of NETMEDIA_CaptureBMP, with the same ANSI path marshaling.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBCaptureBMP")]
        public static extern int NETMEDIA_PBCaptureBMP(int lPlaybackHandle, String szBmpFile);
        //关闭录像文件回放功能
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_PBClosePlayback")]
        public static extern int NETMEDIA_PBClosePlayback(int lPlaybackHandle);

        #region NETMEDIA_QT开头的NETCLIENT_QT开头的函数区别只是接口的可以使用不同。

        /// <summary>
        /// Takes no arguments, unlike the handle-based QT calls that follow.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTStartQueryTransparentMgr")]
        public static extern int NETMEDIA_QTStartQueryTransparentMgr();
        /// <summary>
        /// The no-argument counterpart of NETMEDIA_QTStartQueryTransparentMgr.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTStopQueryTransparentMgr")]
        public static extern int NETMEDIA_QTStopQueryTransparentMgr();
        //开启数据传输交互通道
        //szDevIDKey 设备验证串，设备时有效，默认由VSS转交到设备中的验证格式[20111206]
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTOpenQueryTransparent", CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_QTOpenQueryTransparent(ref int lpQueryTransparent, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NewClientWpf.Apis.UTF8Marshaler")] String szDevIDNO);
        //设置交互通道GPS服务器通讯地址 
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTSetRealServer")]
        public static extern int NETMEDIA_QTSetRealServer(int lQueryTransparent, String szIP, ushort usPort, String szSession);
        //设置交互通道状态响应回调函数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTSetQueryTransparentMsgCB")]
        public static extern int NETMEDIA_QTSetQueryTransparentMsgCB(int lQueryTransparent, IntPtr pUsr, FUNMsgCB fUNMsgCB);

        //设置交互通道数据响应回调函数
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTSetQueryTransparentDataCB", CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_QTSetQueryTransparentDataCB(int lQueryTransparent, IntPtr pUsr, FUNQueryDataCB fUNQueryDataCB);
        /// <summary>
        /// pBuf is a native pointer to nLen bytes, valid only during the call, so binary replies
        /// such as png data arrive whole.
        /// </summary>
        public delegate void FUNQueryDataCB(IntPtr pBuf, int nLen, IntPtr pUsr);

        /// <summary>
        /// 发送数据交互命令，请求数据服务器上发指定命令的数据
        /// </summary>
        /// <param name="lQueryTransparent">数据交互通道句柄</param>
        /// <param name="nType">数据类型，当前xml表示格式为xml，png:为png格式图片, 0x1001为GPS附加数据</param>
        /// <param name="szParam">命令类型，如device:ptzctl,disk:info,device:sysinfo,noted:info</param>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTStartQueryTransparent")]
        public static extern int NETMEDIA_QTStartQueryTransparent(int lQueryTransparent, int nType, String szParam);

        /// <summary>
        /// Same signature as NETMEDIA_QTStartQueryTransparent, so the two are called the same way.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTStartQueryTransparentEX")]
        public static extern int NETMEDIA_QTStartQueryTransparentEX(int lQueryTransparent, int nType, String szParam);
        //停止请求数据
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTStopQueryTransparent")]
        public static extern int NETMEDIA_QTStopQueryTransparent(int lQueryTransparent);
        //关闭数据交互通道
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTCloseQueryTransparent")]
        public static extern int NETMEDIA_QTCloseQueryTransparent(int lQueryTransparent);

        /// <summary>
        /// szTranData goes out as an ANSI string; the explicit CharSet.Ansi is the same as the
        /// default.
        /// </summary>
        [DllImport("libnetmedia.dll", EntryPoint = "NETMEDIA_QTSendTranData", CharSet = CharSet.Ansi)]
        public static extern int NETMEDIA_QTSendTranData(int lQueryTransparent, String szTranData);
        #endregion

        /// <summary>
        /// nMsg of the download message callback, under the NETMEDIA_REAL_MSG_* codes above.
        /// </summary>
        public enum NETMEDIA_DOWNLOAD_FILE_MSG
        {
            /// <summary>
            /// Each member except -17 and -19 copies a constant above. Those constants are
            /// compile-time values, so a change reaches other assemblies that use them only after
            /// they are rebuilt.
            /// </summary>
            NETMEDIA_REAL_MSG_CNT_DS_FD = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DS_FD,
            NETMEDIA_REAL_MSG_MS_EMPTY = MediaNetLIB.NETMEDIA_REAL_MSG_MS_EMPTY,
            NETMEDIA_REAL_MSG_CNT_MS_FD = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_MS_FD,
            NETMEDIA_REAL_MSG_CNT_MS_SUC = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_MS_SUC,
            NETMEDIA_REAL_MSG_CNT_DEV_FD = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DEV_FD,
            NETMEDIA_REAL_MSG_CNT_DEV_SUC = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DEV_SUC,
            NETMEDIA_REAL_MSG_MS_DISCONNECT = MediaNetLIB.NETMEDIA_REAL_MSG_MS_DISCONNECT,
            NETMEDIA_REAL_MSG_USR_FULL_ERROR = MediaNetLIB.NETMEDIA_REAL_MSG_USR_FULL_ERROR,
            NETMEDIA_REAL_MSG_USR_ERROR = MediaNetLIB.NETMEDIA_REAL_MSG_USR_ERROR,
            NETMEDIA_REAL_MSG_UNKNOW = MediaNetLIB.NETMEDIA_REAL_MSG_UNKNOW,
            NETMEDIA_REAL_MSG_SESSION_END = MediaNetLIB.NETMEDIA_REAL_MSG_SESSION_END,
            NETMEDIA_REAL_MSG_DEV_USED = MediaNetLIB.NETMEDIA_REAL_MSG_DEV_USED,
            NETMEDIA_REAL_MSG_PLAY_FINISHED = MediaNetLIB.NETMEDIA_REAL_MSG_PLAY_FINISHED,
            /// <summary>
            /// -17 and -19 exist only in this enum. Casting nMsg to this enum never fails, so an
            /// unlisted code such as -18 still casts but matches no member.
            /// </summary>
            NETMEDIA_REAL_MSG_DEV_CHN_UINOPEN = -17,
            NETMEDIA_REAL_MSG_CNT_DUPLEX = -19,
            /// <summary>
            /// 111 is positive, unlike every other member.
            /// </summary>
            NETMEDIA_REAL_MSG_USER_NETWORK_TRAFFIC_LIMITED = MediaNetLIB.NETMEDIA_REAL_MSG_USER_NETWORK_TRAFFIC_LIMITED
        }

        /// <summary>
        /// End of a part download on a playback handle: the session's FINISHED message (-12), not
        /// the player's PLAY_FINISHED (-16), which the download handler only logs.
        /// </summary>
        public enum NETMEDIA_FILE_PLAYBACK
        {
            /// <summary>
            /// The same -12 as GPSRealMsgEnum.MsgFinished, FunMsgType.MEIAPLAY_MSG_SNAPEND and
            /// MediaNetMsg.MEDIA_SCREENSHOT_OK. The raw int alone cannot tell which one a message
            /// means; that depends on which handle's callback delivered it.
            /// </summary>
            NETMEDIA_FILE_PLAYBACK_FINISHED = MediaNetLIB.NETMEDIA_REAL_MSG_FINISHED
        }

        /// <summary>
        /// Download error codes (nParam of a failed download) that mean the target disk or the
        /// temporary playback file went away.
        /// </summary>
        public enum CodeError
        {
            /// <summary>
            /// These are nParam values, not nMsg codes, so compare them against the callback's
            /// second argument.
            /// </summary>
            NETMEDIA_ERROR_DISC_FAILED = 25,
            NETMEDIA_ERROR_FILE_PLAYBACK_FLAG_ERROR = 26
        }

        /// <summary>
        /// nMsg of a playback, under the NETMEDIA_REAL_MSG_* codes above.
        /// </summary>
        public enum GPSRealMsgEnum
        {
            /// <summary>
            /// Switching on (GPSRealMsgEnum)nMsg covers -11, -12, -16, -18, -21 and -23. Other
            /// codes, such as -20 for the start of loading, fall through to the default branch.
            /// </summary>
            MsgErr = MediaNetLIB.NETMEDIA_REAL_MSG_UNKNOW,
            MsgFinished = MediaNetLIB.NETMEDIA_REAL_MSG_FINISHED,
            MsgPlayFinished = MediaNetLIB.NETMEDIA_REAL_MSG_PLAY_FINISHED,
            MsgPswd = MediaNetLIB.NETMEDIA_REAL_MSG_PWD_ERROR,
            MsgStreamArrived = MediaNetLIB.NETMEDIA_REAL_MSG_LOADING_FINISHED,
            MsgSessLimit = MediaNetLIB.NETMEDIA_REAL_MSG_SESSION_LIMITED
        }

        /// <summary>
        /// Play types for NETMEDIA_PBSetPlayType, under the MEDIA_DOWNLOAD_TYPE_* values above.
        /// </summary>
        public enum GPSPlayTpyeEnum
        {
            /// <summary>
            /// The members are 5, 10 and 29. NETMEDIA_PBSetPlayType takes a plain int, so cast the
            /// member when passing it.
            /// </summary>
            StoreServerPlayBack = MediaNetLIB.MEDIA_DOWNLOAD_TYPE_PLAYBACK,
            UsrPkt = MediaNetLIB.MEDIA_DOWNLOAD_TYPE_PLAYBACK_1078,
            StoreServerDatPlayBack = MediaNetLIB.MEDIA_DOWNLOAD_TYPE_REC_PLAYBACK_DAT
        }

        /// <summary>
        /// Base added to a playback message code to find its error text.
        /// </summary>
        public enum GPSNetSdkError
        {
            /// <summary>
            /// A single value of 10000, written as a positive int unlike the negative message
            /// codes.
            /// </summary>
            PLAY_ERR_STORE_NET_ERROR = 10000
        }

        /// <summary>
        /// nMsg of a snapshot: -12 ends it with the picture written; the others only report
        /// progress.
        /// </summary>
        public enum FunMsgType
        {
            /// <summary>
            /// 0 equals NETMEDIA_REAL_MSG_SUCCESS, so at runtime this name and that constant cannot
            /// be told apart.
            /// </summary>
            MEIAPLAY_MSG_TSNOTFOUND = 0,
            /// <summary>
            /// Reuses -5 and -7, the connect codes of the live-view list, so a snapshot handler has
            /// to read them in its own context.
            /// </summary>
            MEDIAPLAY_MSG_PROGRESS_PLAY = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_MS_SUC,
            MEDIAPLAY_MSG_PROGRESS_BACKPLAY = MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DEV_SUC,
            MEIAPLAY_MSG_SNAPEND = MediaNetLIB.NETMEDIA_REAL_MSG_FINISHED
        }

        public enum MediaNetMsg
        {
            /// <summary>
            /// Also -12, the same value as MEIAPLAY_MSG_SNAPEND in FunMsgType.
            /// </summary>
            MEDIA_SCREENSHOT_OK = MediaNetLIB.NETMEDIA_REAL_MSG_FINISHED
        }
    }
}
