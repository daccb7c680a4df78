using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSVehiDevRelation_S
    {
        public Int32 nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szVehiIDNO;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        /// <summary>
        /// At most 15 characters survive, since the last slot of the 16 holds the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public String szSIMCard;

        /// <summary>
        /// These 40-slot ByValTStr fields each keep at most 39 characters.
        /// </summary>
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
        /// <summary>
        /// These six char fields are one byte each under Ansi marshaling and readonly, so managed
        /// code cannot set them. The bytes still precede ucMapValid and nOnline.
        /// </summary>
        public readonly char cMainDevFlag;//! 是否是主设备 仅用于后台判断
        public readonly char cProtocol;//<	协议类型：0	个标准协议 1	原有协议 2	标准协议扩展头协议
        public readonly char cAudioCodec;//<	音频编码类型：0	G7221 1	G726 2	G722.1（农机）
        public readonly char cDiskType;//<	硬盘：0	无盘机 1	WD硬盘 2	NAS网络磁盘
        public readonly char cFactoryType;//!<厂商型号 0 标准型号
        public readonly char cFactoryDevType;//! 厂商内部类型，0 缺省配置对应原始类型
        /// <summary>
        /// 0 none, 1 marker, 2 circle, 3 line and 4 polygon.
        /// </summary>
        public byte ucMapValid;       ///< 地图标注有效 0无 2圆型覆盖物 1标记类 3线型  4面类
        public byte ucMapType;       //乘客机 0经纬度是GPS star510原始数据 ,,-1该数据将被忽略  (由地图类型转换的数据须按地图接口SDK标准换回0)

        /// <summary>
        /// 0 offline and 1 online.
        /// </summary>
        public Int32 nOnline;          //0离线 1在线 对应遮罩图层

        /// <summary>
        /// Same *600000 scale as elsewhere: 120.5 degrees is 72300000, rounded.
        /// </summary>
        public Int32 nJingDu;          //经度 WGS84标准+-180度 float数据*600000   协议接口统一*600000  传输取整四舍五入
        public Int32 nWeiDu;

        public DeviceInfo DevInfo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] szRemarks;
    }
}
