using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.ViewModel;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using Prism.Events;
using Xunit;

namespace NewClientWpf.Modules.Device.Tests
{
    /// <summary>
    /// The device windows: the lock password dialog closes on the lock's reply, the oil calibration
    /// table numbers its points, the blacklist delete reaches the face server, and a calibration
    /// save caps full-HD edges only.
    /// </summary>
    public class WindowsTests
    {
        private readonly IEventAggregator _eventAggregator;

        public WindowsTests()
        {
            // Built without a synchronization context, so UI-thread subscriptions run at once.
            SynchronizationContext.SetSynchronizationContext(null);
            _eventAggregator = new EventAggregator();
            var locator = new Locator(_eventAggregator);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        [Fact]
        public void LockRepliesCloseThePasswordDialogUnlessTheyAreForSomethingElse()
        {
            var vm = new InputPasswordViewModel();
            var closed = 0;
            _eventAggregator.GetEvent<CloseInputPasswordEvent>().Subscribe(p => closed++);
            var reply = _eventAggregator.GetEvent<ReportUnlockResultEvent>();

            // The unlock result the JT/T 808 service publishes (any result but a failure code).
            reply.Publish(new ReportUnlockResultEventParam { ReportType = (int)LogisticsLockReportType.ReportLockUnlockResult, Result = 0 });
            Assert.Equal(1, closed);
            // An alarm clearance that succeeded.
            reply.Publish(new ReportUnlockResultEventParam { ReportType = (int)GpsReportType.AlarmHandleFeedback, Result = 0 });
            Assert.Equal(2, closed);
            // Another lock report leaves the dialog open.
            reply.Publish(new ReportUnlockResultEventParam { ReportType = (int)LogisticsLockReportType.SetLockVerificationCode, Result = 0 });
            Assert.Equal(2, closed);

            string sent = null;
            vm.ConfirmCallback = p => sent = p;
            vm.Pwd = "123456";
            vm.ConfirmCommand.Execute(null);
            Assert.Equal("123456", sent);
            Assert.True(vm.IsBusy);
        }

        [Fact]
        public void OilCalibrationPointsAreNumberedAfterTheHighestSoNumbersStayUniqueAfterADelete()
        {
            var vm = new CalibrateOilParamsViewModel();
            foreach (var point in new[] { Tuple.Create(10, 100), Tuple.Create(20, 200), Tuple.Create(30, 300) })
            {
                vm.AddCommand.Execute(null);
                Assert.True(vm.ShowAdd);
                vm.NewScaleValue = point.Item1;
                vm.NewFuelValue = point.Item2;
                vm.ConfirmAddCommand.Execute(null);
            }
            vm.DeleteCommand.Execute(vm.CalibrateItems[1]);
            vm.AddCommand.Execute(null);
            vm.NewScaleValue = 40;
            vm.NewFuelValue = 400;
            vm.ConfirmAddCommand.Execute(null);

            Assert.False(vm.ShowAdd);
            Assert.Equal(new[] { 1, 3, 4 }, vm.CalibrateItems.Select(i => i.Index));
            Assert.Equal(new[] { 10, 30, 40 }, vm.CalibrateItems.Select(i => i.ScaleValue));
            Assert.Equal(new[] { 100, 300, 400 }, vm.CalibrateItems.Select(i => i.FuelValue));
        }

        [Fact]
        public void BlacklistDeleteSendsTheIdsWithTheTokenAndReportsTheServersSuccess()
        {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                string query = null, authorization = null;
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    query = context.Request.Url.PathAndQuery;
                    authorization = context.Request.Headers["Authorization"];
                    var body = Encoding.UTF8.GetBytes("{\"code\":200}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                bool? success = null;
                var code = new PassengerManageHelper()
                    .DeletePassengerAsync("7,9", $"http://127.0.0.1:{port}", "token-1", (ok, message) => success = ok)
                    .Result;
                server.Wait(5000);

                Assert.Equal(200, code);
                Assert.True(success);
                Assert.Equal("/apipost/passenger/delete?id=7,9", query);
                Assert.Equal("token-1", authorization);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void BlacklistDeleteReportsAFailureWhenTheServerAnswersWithAnHttpError()
        {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                var server = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                });

                bool? success = null;
                string reported = null;
                new PassengerManageHelper()
                    .DeletePassengerAsync("7", $"http://127.0.0.1:{port}", "token-1", (ok, message) => { success = ok; reported = message; })
                    .Wait(5000);
                server.Wait(5000);

                Assert.False(success);
                Assert.Equal("Code: 500", reported);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void CalibrationSaveCapsFullHdEdgesWithoutTouchingLongerNumbers()
        {
            var json = "{\"bsd_calibration_x1\":1920,\"bsd_calibration_y1\":1080,\"bsd_alt_x2\":19200,\"bsd_alt_y2\":10800}";

            Assert.Equal("{\"bsd_calibration_x1\":1919,\"bsd_calibration_y1\":1079,\"bsd_alt_x2\":19200,\"bsd_alt_y2\":10800}",
                ParamSetHelper.Instance.FiterSendJson(json));
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IEventAggregator _eventAggregator;

            public Locator(IEventAggregator eventAggregator)
            {
                _eventAggregator = eventAggregator;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                if (serviceType == typeof(IEventAggregator)) return _eventAggregator;
                if (serviceType == typeof(AppGlobalData)) return new AppGlobalData();
                return null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
