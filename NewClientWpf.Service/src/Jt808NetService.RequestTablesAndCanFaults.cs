/*
 * Turns a JSON CAN fault code report into a device report event. It finds the device by its SIM
 * number, converts each semicolon-separated fault code to a "P"-prefixed hex code, and maps each
 * code to a localized name through ResourceHelper. The names are joined with commas and published
 * through the Prism event aggregator. The static dictionaries are shared by every instance of this
 * partial class. CloseShell announces closing and then requests it, as two events in that order.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Apis;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure.Behaviors;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.Enums;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Events;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace NewClientWpf.Service
{
    public partial class Jt808NetService : IJt808NetService
    {
        private static readonly Dictionary<string, MethodInfo> _messageHanderDict = new Dictionary<string, MethodInfo>();
        private static readonly ConcurrentDictionary<string, CallbackHandler> _requestsDict = new ConcurrentDictionary<string, CallbackHandler>();
        private static readonly ConcurrentDictionary<uint, CallbackHandler> _requestsCrc32Dict = new ConcurrentDictionary<uint, CallbackHandler>();


        #region Jt808.Publisher

        [JtMsgToken(MsgType = "canProtocolDataFaultCodeReport")]
        void OnReceivedCanFaultCodeReport(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr)) return;

            _loggerFacade.Info(jsonStr); // 订阅接收虚拟订阅器推送故障上报日志

            var o = JsonConvert.DeserializeObject<JObject>(jsonStr);
            var simNo = o.GetToken<string>("$.devIdno");
            var dev = DeviceManager.Instance.GetDevice(simNo);
            // Reports from devices that DeviceManager does not know are dropped without publishing
            // anything.
            if (dev == null) return;

            var time = o.GetToken<string>("$.dateTime");
            // A missing field becomes empty, and trimming the outer semicolons keeps Split from
            // producing empty first or last entries. For example, "12;30;" becomes "12;30", which
            // yields two codes.
            var faultCodeData = (o.GetToken<string>("$.faultCodeData") ?? string.Empty).Trim(';');
            var s = string.Empty;
            if (!string.IsNullOrEmpty(faultCodeData))
            {
                // Each code is parsed as an integer, rendered as its two-byte hex form, and
                // prefixed with "P" to form the resource key looked up below.
                var list = faultCodeData.Split(';')
                  .Select(f => "P" + f.ToInt().To2ByteHex()).ToList();
                s = list.Select(ResourceHelper.FindKey).JoinTogether(',');
            }

            // The event is still published when there are no fault codes, with empty
            // ReportContent.
            _eventAggregator.GetEvent<AddDevInfoReportEvent>().Publish(new DevReportModel()
            {
                ReportTime = time.ToDateTime(),
                PlateNo = dev.DevName,
                PlateColor = dev.PlateColor,
                ReportType = ResourceHelper.FindKey("CanProtocolDataFaultCodeReport"),
                ReportContent = s,
                VehicleBackgroundColor = Brushes.Green
            });
        }

        void Test()
        {
        }

        void CloseShell()
        {
            // ClosingShellEvent is published before CloseShellEvent, so its subscribers are
            // notified of the shutdown before the close request.
            _eventAggregator.GetEvent<ClosingShellEvent>().Publish(true);
            _eventAggregator.GetEvent<CloseShellEvent>().Publish(true);
        }
        #endregion
    }
}
