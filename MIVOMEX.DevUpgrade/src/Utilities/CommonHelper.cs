using MIVOMEX.API.LibnetClient;
using MIVOMEX.DevUpgrade.Model;
using MIVOMEX.Framework.Utilities;
using CommonServiceLocator;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace MIVOMEX.DevUpgrade.Utilities
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// Classic for theme 1 and any value not listed.
        /// </summary>
        public static string GetStyleUrlByTheme(int theme)
        {
            switch (theme)
            {
                case 2:
                    return "/Style/Themes/IOSTheme.xaml";
                case 3:
                    return "/Style/Themes/BlueTheme.xaml";
                case 4:
                    return "/Style/Themes/GreenTheme.xaml";
            }
            return "/Style/Themes/ClassicTheme.xaml";
        }

        /// <summary>
        /// Signs in to the server with the session the client handed over, so the native calls of
        /// this process run on that login (the same sign-in as the parameter tool's).
        /// </summary>
        public static int Login(AppDataContext context)
        {
            NetApi.NETCLIENT_Initialize(0);
            NetApi.NETCLIENT_SetSession(context.Session ?? string.Empty);
            var ret = NetApi.NETCLIENT_LoginDirSvr(context.LoginSvrIp, context.LoginPort, string.Empty, string.Empty, string.Empty, 0);
            NetApi.NETCLIENT_MCStartWork();
            LogDebug($"login {context.LoginSvrIp}:{context.LoginPort} returned {ret}");
            return ret;
        }

        public static byte[] ReadBytesFromPtr(IntPtr ptr, int length)
        {
            var bytes = new byte[Math.Max(length, 0)];
            if (ptr != IntPtr.Zero && length > 0)
                Marshal.Copy(ptr, bytes, 0, length);
            return bytes;
        }

        /// <summary>
        /// UTF-8 text up to the first zero byte.
        /// </summary>
        public static string GetStringFromBytes(byte[] bytes)
        {
            if (bytes == null)
                return string.Empty;
            var len = Array.IndexOf(bytes, (byte)0);
            return Encoding.UTF8.GetString(bytes, 0, len < 0 ? bytes.Length : len);
        }

        /// <summary>
        /// Zeroes every byte after the first zero byte, in place.
        /// </summary>
        public static void ByteArrayFormat(byte[] byteArray)
        {
            var index = Array.IndexOf(byteArray, (byte)0);
            if (index >= 0)
                Array.Clear(byteArray, index, byteArray.Length - index);
        }

        /// <summary>
        /// File type from the file name: ".apk" is an APK (7), a name starting with "7" is MCU
        /// firmware (4), a name with an underscore part "T....." of more than five characters is
        /// an AI module file (200), anything else a main program (2).
        /// </summary>
        public static int AutoDetectUpgradeFileType(string fileName)
        {
            var name = Path.GetFileNameWithoutExtension(fileName) ?? string.Empty;
            if (string.Equals(Path.GetExtension(fileName), ".apk", StringComparison.OrdinalIgnoreCase))
                return 7;
            if (name.StartsWith("7"))
                return 4;
            if (name.Split('_').Skip(1).Any(p => p.StartsWith("T") && p.Length > 5))
                return 200;
            return 2;
        }

        /// <summary>
        /// Display name of a file type, the same names the upload window offers; unknown types
        /// show their number.
        /// </summary>
        public static string GetFileTypeDesc(int fileType)
        {
            string key = null;
            switch (fileType)
            {
                case 2: key = "OffUpMasterMode"; break;
                case 4: key = "OffUpMasterSingle"; break;
                case 7: return "APK";
                case 8: key = "OnlineUpgradeAnroid"; break;
                case 10: key = "OnlineUpgradeMapFile"; break;
                case 17: key = "OnlineUpgradeStandByPicFile"; break;
                case 18: key = "OnlineUpgradeVoiceAlgorithmFile"; break;
                case 24: key = "Terminal"; break;
                case 25: key = "Adas"; break;
                case 26: key = "Dsm"; break;
                case 27: key = "Bsd"; break;
                case 28: key = "Tpms"; break;
                case 200: key = "OnlineUpgradeAIModuleFile"; break;
            }
            return (key == null ? null : ResourceHelper.FindKey(key)) ?? fileType.ToString();
        }

        /// <summary>
        /// Task status 0 not started, 1 executing, 2 finished, 3 failed, -1 file not matching.
        /// </summary>
        public static string GetTaskStatusDesc(int taskStatus)
        {
            return ResourceHelper.FindKey("OfflineUpgradeTaskStatusType" + taskStatus) ?? taskStatus.ToString();
        }

        /// <summary>
        /// Lower-case hex MD5 of the file (32 characters).
        /// </summary>
        public static string GetFileMd5(string filePath)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(filePath))
            {
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// The caller owns the returned block (Marshal.FreeHGlobal).
        /// </summary>
        public static IntPtr GetStructPtr<T>(T t)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(Marshal.SizeOf<T>(t));
            Marshal.StructureToPtr(t, intPtr, false);
            return intPtr;
        }

        public static void LogDebug(string message)
        {
            ServiceLocator.Current.GetInstance<log4net.ILog>()?.Debug(message);
        }
    }
}
