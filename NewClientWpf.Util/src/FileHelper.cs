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
    /// <summary>
    /// A text remark kept at the end of a file, after its own content (a snapshot keeps its note
    /// this way): the UTF-8 text, its byte length (4 bytes, little-endian) and the tag "RMK1".
    /// Image readers stop at the end of the image, so the picture stays readable.
    /// </summary>
    public static class FileHelper
    {
        private static readonly byte[] RemarkTag = System.Text.Encoding.ASCII.GetBytes("RMK1");

        /// <summary>
        /// Writes the remark at the end of the file, in place of the remark it already holds.
        /// </summary>
        public static void WriteStrToFileEnd(FileInfo file, string str)
        {
            using (var stream = new FileStream(file.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                stream.SetLength(RemarkStart(stream, out _));
                stream.Seek(0, SeekOrigin.End);
                var text = System.Text.Encoding.UTF8.GetBytes(str ?? string.Empty);
                stream.Write(text, 0, text.Length);
                stream.Write(System.BitConverter.GetBytes(text.Length), 0, 4);
                stream.Write(RemarkTag, 0, RemarkTag.Length);
            }
        }

        /// <summary>
        /// The remark at the end of the file, or an empty string when it holds none.
        /// </summary>
        public static string ReadStrToFileEnd(FileInfo file)
        {
            if (!File.Exists(file.FullName))
            {
                return string.Empty;
            }
            using (var stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var start = RemarkStart(stream, out var length);
                if (length == 0)
                {
                    return string.Empty;
                }
                var text = new byte[length];
                stream.Seek(start, SeekOrigin.Begin);
                stream.Read(text, 0, length);
                return System.Text.Encoding.UTF8.GetString(text);
            }
        }

        /// <summary>
        /// Where the remark begins (the file's length when it holds none) and its byte length.
        /// </summary>
        private static long RemarkStart(FileStream stream, out int length)
        {
            length = 0;
            var trailer = RemarkTag.Length + 4;
            if (stream.Length < trailer)
            {
                return stream.Length;
            }
            var end = new byte[trailer];
            stream.Seek(-trailer, SeekOrigin.End);
            stream.Read(end, 0, trailer);
            for (var i = 0; i < RemarkTag.Length; i++)
            {
                if (end[4 + i] != RemarkTag[i])
                {
                    return stream.Length;
                }
            }
            var size = System.BitConverter.ToInt32(end, 0);
            if (size < 0 || size > stream.Length - trailer)
            {
                return stream.Length;
            }
            length = size;
            return stream.Length - trailer - size;
        }
    }
}
