using static MIVOMEX.API.LibnetClient.NetApi;
using MIVOMEX.API.LibnetClient;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Service.Interface;
using MIVOMEX.Service.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace MIVOMEX.Service.Impl
{
    public class UserLogService : IUserLogService
    {
        /// <summary>
        /// The transfers opened and not yet closed; each one's handle is also the user pointer its
        /// callback gets back.
        /// </summary>
        private readonly HashSet<IntPtr> _jsonHandles = new HashSet<IntPtr>();
        /// <summary>
        /// Kept in a field so the delegate passed to native code stays alive for as long as the
        /// callback may fire.
        /// </summary>
        private FUNDownStatusCB _funDownStatusCb;
        /// <summary>
        /// 设备是否支持操作日志
        /// </summary>
        public bool SupportUsrLog { get; set; }

        /// <summary>
        /// Callback from the native client about one transfer, whose handle comes back as pUsr; both
        /// status 2 and status 3 end it, so that handle is closed in either case and any other
        /// status is ignored.
        /// </summary>
        private void OnDownStatusCb(Int32 nType, IntPtr pData, IntPtr pUsr)
        {
            if (2 == nType)
            {
                Dispose(pUsr);
            }
            else if (3 == nType)
            {
                Dispose(pUsr);
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="mainType">操作主类型 </param>
        /// <param name="subType">操作子类型</param>
        /// <param name="devId">设备ID</param>
        /// <param name="sourceIp">来源IP</param>
        /// <param name="mac">来源MAC</param>
        /// <param name="logContent">操作内容</param>
        /// <param name="param3">参数3</param>
        /// <param name="param4">参数4</param>
        public void WriteLog(int mainType, int subType, string devId, string sourceIp, string mac,
            string logContent, string param3 = null, string param4 = null)
        {
            if (!SupportUsrLog) return;
            // SourceType is always 1 here; the source IP and MAC go into Param1 and Param2, and
            // the log text into Remark.
            UserLogJsonModel log = new UserLogJsonModel
            {
                SourceType = (int)LogSourceType.PC,
                MainType = mainType,
                SubType = subType,
                DevId = devId,
                Param1 = sourceIp,
                Param2 = mac,
                Param3 = param3,
                Param4 = param4,
                Remark = logContent
            };
            WriteLogs(new List<UserLogJsonModel> { log });
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="logs"></param>
        public void WriteLogs(List<UserLogJsonModel> logs)
        {
            if (!SupportUsrLog) return;
            if (null == _funDownStatusCb)
                _funDownStatusCb = OnDownStatusCb;
            
            // Opens a native transfer of its own, so one still running is neither overwritten nor
            // closed by this one; the callback is registered only if the open succeeds with a zero
            // return.
            IntPtr jsonHandle = IntPtr.Zero;
            int ret = NetApi.NETCLIENT_JsonOpenDown(ref jsonHandle, 6, 120, 121);
            if (0 == ret)
            {
                lock (_jsonHandles) _jsonHandles.Add(jsonHandle);
                NetApi.NETCLIENT_JsonRegDownCB(jsonHandle, jsonHandle, _funDownStatusCb);
            }

            string jsonData = JsonConvert.SerializeObject(logs);
            // The native call takes a UTF-8 byte count, not a character count: "操作" is 2
            // characters but 6 bytes.
            int len = Encoding.UTF8.GetBytes(jsonData).Length;
            ret = NetApi.NETCLIENT_JsonSetDownReq(jsonHandle, jsonData, len);
            if (0 == ret)
            {
                NetApi.NETCLIENT_JsonStartDown(jsonHandle);
            }
        }

        private void Dispose(IntPtr jsonHandle)
        {
            bool open;
            lock (_jsonHandles) open = _jsonHandles.Remove(jsonHandle);
            if (open)
            {
                // Stop and close run on the UI dispatcher rather than on the thread that raised
                // the callback; the handle leaves the open set first, so a repeated status closes
                // it once.
                DispatcherHelper.UIDispatcher.InvokeAsync(() =>
                {
                    NetApi.NETCLIENT_JsonStopDown(jsonHandle);
                    NetApi.NETCLIENT_JsonCloseDown(jsonHandle);
                });
            }
        }
    }
}
