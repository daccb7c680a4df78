using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.TrackSideBar.ViewModel;
using NewClientWpf.Service;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.TrackSideBar.Tests
{
    /// <summary>
    /// A track search first asks for the range's alarms and OBD history; each query's
    /// continuation starts the next step, so it must run on every reply. The track search itself
    /// shows WPF busy text, so the continuation here only records that it ran.
    /// </summary>
    public class TrackSearchTests
    {
        private readonly Server _server = new Server();
        private readonly TrackSideBarViewModel _vm;

        public TrackSearchTests()
        {
            var locator = new Locator(_server);
            ServiceLocator.SetLocatorProvider(() => locator);
            _vm = new TrackSideBarViewModel(new EventAggregator(), null, new AppSettingService());
        }

        [Fact]
        public void ObdReplyWithoutData_StillRunsTheContinuation()
        {
            var ran = Query("QueryObdData");

            _server.Reply("{\"status\":0}");

            Assert.True(ran());
        }

        [Fact]
        public void AlarmReplyThatDoesNotDeserialize_StillRunsTheContinuation()
        {
            var ran = Query("QueryActiveSafeAlarms");

            _server.Reply("{\"errorCode\":0,\"total\":1,\"data\":[{\"processId\":-1,\"devIdno\":\"10001\"}]}");

            Assert.True(ran());
        }

        [Fact]
        public void TrackWithoutOdometer_SumsTheDistanceBetweenPoints()
        {
            var reply = new[] { 39.900, 39.909, 39.918 }.Select((lat, i) => new TraceModel
            {
                Loc = new Locate { Lat = lat, Lng = 116.3 },
                Datetime = new DateTime(2024, 3, 15, 8, i, 0).ToString("yyyy-MM-dd HH:mm:ss"),
            }).ToList();
            var calcMileage = typeof(TrackSideBarViewModel).GetMethod("CalcMileage", BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(TrackModel), typeof(List<TraceModel>), typeof(List<TrackModel>), typeof(TraceModel) }, null);

            // As AddTrackModels does: each point's mileage is worked out before it joins the kept list.
            var kept = new List<TrackModel>();
            foreach (var record in reply)
            {
                var point = new TrackModel { LatitudeOrigin = record.Loc.Lat, LongitudeOrigin = record.Loc.Lng, MileageOrigin = record.Mileage };
                calcMileage.Invoke(_vm, new object[] { point, reply, kept, record });
                kept.Add(point);
            }

            // 0.009 degrees of latitude is about 1 km, so the two steps come to about 2 km.
            Assert.Equal(2.0, kept.Last().MileageSum, 1);
        }

        private Func<bool> Query(string method)
        {
            var ran = false;
            Action afterAction = () => ran = true;
            typeof(TrackSideBarViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(_vm, new object[] { "10001", new DateTime(2024, 3, 15, 8, 0, 0), new DateTime(2024, 3, 15, 9, 0, 0), afterAction });
            return () => ran;
        }

        private class Server : IJt808NetService
        {
            private RequestBaseModel _request;
            private Action<string> _callback;

            /// <summary>Answers the last request with the reply, carrying its crc32 as the server does.</summary>
            public void Reply(string json)
            {
                _callback(json.Insert(1, "\"crc32\":" + _request.Crc32 + ","));
            }

            public int WebSocketRequest<TRequest>(TRequest requestParam, Action<string> sucCallback, Action failCallback, uint timeOut = 30000) where TRequest : RequestBaseModel
            {
                _request = requestParam;
                _callback = sucCallback;
                return 0;
            }

            public int WebSocketInitialize(string serverIp, int port, bool useSsl, Action<bool> initCallback, Action reconnectCallback = null, Action initFailedCallback = null) { return 0; }
            public int WebSocketClose() { return 0; }
            public void SubscribeVehicleGps(List<string> devIds) { }
            public int SendBytesSynchronism(byte[] rawData) { return 0; }
            public void UnsubscribeVehicleGps(List<string> devIds) { }
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IJt808NetService _server;
            private readonly AppGlobalData _globalData = new AppGlobalData();

            public Locator(IJt808NetService server)
            {
                _server = server;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IJt808NetService)) return _server;
                if (serviceType == typeof(AppGlobalData)) return _globalData;
                if (serviceType == typeof(IAppSettingService)) return new AppSettingService();
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
