using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using Newtonsoft.Json;
using NewClientWpf.Apis;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;

namespace NewClientWpf.Service
{
    public class UserLogService:IUserLogService
    {
        /// <summary>
        /// The transfers opened and not yet closed; each one's handle is also the user pointer its
        /// callback gets back.
        /// </summary>
        private readonly HashSet<int> _jsonHandles = new HashSet<int>();
        private NetApi.FUNDownStatusCB _funDownStatusCb;

        public bool SupportUsrLog { get; set; }

        /// <summary>
        /// Types 2 and 3 both close the download handle that comes back as pUsr; other types leave
        /// it open.
        /// </summary>
        private void OnDownStatusCb(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_FAILED)
            {
                Dispose(pUsr.ToInt32());
            }else if (nType == (int)NetApi.NETCLIENT_DownStatus.NETCLIENT_DOWN_STATUS_OVER)
            {
                Dispose(pUsr.ToInt32());
            }
        }

        /// <summary>
        /// True when the application version number is at least 8220714; the comparison is a plain
        /// integer compare.
        /// </summary>
        public static bool SupposeUsrLog
        {
            get
            {
                var info = AppHelper.Instance.GetAppInfo();
                return info.nAppVersion>=8220714;
            }
        }

        /// <summary>
        /// Skips loopback and non-up interfaces, and the last remaining interface wins, so with
        /// several active adapters the result depends on enumeration order. Returns an empty string
        /// when none qualify.
        /// </summary>
        public string GetLocalMac()
        {
            var mac = string.Empty;
            var nis = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var ni in nis)
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                if (ni.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }

                mac = GetMacAddress(ni);
            }
            return mac;
        }

        private static string GetMacAddress(NetworkInterface nic)
        {
            // Formats bytes as colon-separated hex pairs, e.g. 00-1A-2B becomes 00:1A:2B.
            return BitConverter.ToString(nic.GetPhysicalAddress().GetAddressBytes()).Replace("-", ":");
        }

        public void WriteLog(int mainType, int subType, string devId, string sourceIp, string mac, string logContent, string param3=null,string param4=null)
        {
            if (!SupportUsrLog)
            {
                return;
            }

            var log = new UserLogJsonModel
                    {
                        SourceType = 1,
                        MainType = mainType,
                        SubType = subType,
                        DevId = devId,
                        Param1 = sourceIp,
                        Param2 = mac,
                        Param3 = param3,
                        Param4 = param4,
                        Remark = logContent,
                    };

            // Single entries go through the batch path so both share one send routine.
            WriteLogs(new List<UserLogJsonModel> {log});
        }

        public void WriteLogs(List<UserLogJsonModel> logs)
        {
            if (!SupportUsrLog)
            {
                return;
            }

            // Kept in a field so the delegate handed to native code is not garbage-collected while
            // the callback can still fire.
            if (null == _funDownStatusCb)
            {
                _funDownStatusCb = OnDownStatusCb;
            }
            // A fresh handle is opened on every call and kept apart from those still running; a
            // zero return means success, and the callback is only registered in that case.
            var jsonHandle = 0;
            var isOk = (NetApi.NETCLIENT_JsonOpenDown(ref jsonHandle, 6, 120, 121) == 0);
            if (isOk)
            {
                lock (_jsonHandles) _jsonHandles.Add(jsonHandle);
                NetApi.NETCLIENT_JsonRegDownCB(jsonHandle, new IntPtr(jsonHandle), _funDownStatusCb);
            }

            var strLogs = JsonConvert.SerializeObject(logs);
            // The length passed is the byte count in the system default encoding, not the
            // character count.
            var len = Encoding.Default.GetBytes(strLogs).Length;
            CommonHelper.LogDebug($"[WriteUserLogs]{strLogs}");
            // Download starts only if the request was accepted; otherwise the handle stays open
            // until a status callback closes it.
            if (NetApi.NETCLIENT_JsonSetDownReq(jsonHandle, strLogs, len) == 0)
            {
                NetApi.NETCLIENT_JsonStartDown(jsonHandle);
            }
        }

        private void Dispose(int jsonHandle)
        {
            // The handle leaves the open set first, so a repeated status callback runs this
            // without closing the handle twice.
            bool open;
            lock (_jsonHandles) open = _jsonHandles.Remove(jsonHandle);
            if (open)
            {
                NetApi.NETCLIENT_JsonStopDown(jsonHandle);
                NetApi.NETCLIENT_JsonCloseDown(jsonHandle);
            }
        }
    }
}
