using System.Drawing.Imaging;
using System.IO;
using System.Timers;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Media;
using System.Windows;
using NewClientWpf.Data;
using NewClientWpf.Model.JsonModel;
using SysPath = System.IO.Path;
using System.Speech.Synthesis;
using NewClientWpf.Util.Extensions;
using System.IO.Compression;
using System.Security.Cryptography;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Reflection.Emit;

namespace NewClientWpf.Util
{
    /// <summary>
    /// 告警通知枚举
    /// </summary>
    internal static class AlarmShieldGroupType
    {
        public const int SpeedAlarm = 1;//速度告警

        public const int VideoAlarm = 2;//视频告警

        public const int DiskAlarm = 3; //硬盘告警

        public const int FaultAlarm = 4; //故障告警

        public const int OperationAlarm = 5;//跳转操作

        public const int FuelAlarm = 6;//特殊用油明细中的油量信息

        public const int PlatFenceAlarm = 7;//电子围栏告警

        public const int OnOfflineAlarm = 8;

        public const int IoAlarm = 9;

        public const int EventNotify = 10;//事件通知

        public const int JtAlarm = 11;

        public const int TaxiAlarm = 12;

        public const int MuckcarAlarm = 13;//渣土车专用告警

        public const int LogisticsLockAlarm = 14;//锁具数据变化告警

        /// <summary>
        /// Values 15 to 17 are not defined in this group.
        /// </summary>
        public const int IntenseDriving = 18;//激烈驾驶事件

        public const int OtherAlarm = 100;//其他告警

        /// <summary>
        /// The ADAS, DSM and BSD groups use large hex values (0x6400 = 25600), so they sit far
        /// outside the small group numbers above.
        /// </summary>
        public const int ADAS = 0x6400;//ADAS告警

        public const int DSM = 0x6500;//DSM告警

        public const int BSD = 0x6600;//BSD告警   
    }

    /// <summary>
    /// 离线升级任务状态
    /// </summary>
    public static class OfflineUpgradeTaskStatusType
    {
        /// <summary>
        /// 未执行
        /// </summary>
        public const int NotExec = 0;
        /// <summary>
        /// 正在执行
        /// </summary>
        public const int Executing = 1;
        /// <summary>
        /// 执行完成
        /// </summary>
        public const int Finish = 2;
        /// <summary>
        /// 执行失败
        /// </summary>
        public const int Failed = 3;

        /// <summary>
        /// 终端上报执行失败时，未知失败原因的
        /// </summary>
        public const int UnknownFailed = -1;
    }

    /// <summary>
    /// Selects how property names are rewritten during conversion.
    /// </summary>
    public enum ConverterPropertyNameCase
    {
        None, // 不修改任何属性名称
        CamelCase, // 将属性名称从帕斯卡命名修改为驼峰命名
        PascalCase, // 将属性名称从驼峰命名修改为帕斯卡命名
    }
}
