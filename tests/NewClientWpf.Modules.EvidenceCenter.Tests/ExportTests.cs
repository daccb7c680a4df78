using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CommonServiceLocator;
using NewClientWpf.Model;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;

namespace NewClientWpf.Modules.EvidenceCenter.Tests
{
    /// <summary>
    /// The alarm export signs in on its own websocket and then asks the alarm server for every
    /// page of the query. The server here is a local websocket that answers from a script.
    /// </summary>
    public class ExportTests : IDisposable
    {
        private readonly WebSocketServer _server;
        private readonly AlarmServer _alarmServer = new AlarmServer();

        public ExportTests()
        {
            var port = FreePort();
            _server = new WebSocketServer(IPAddress.Loopback, port);
            _server.Log.Output = (data, file) => { };
            _server.AddWebSocketService("/", () => new AlarmSession(_alarmServer));
            _server.Start();
            var app = new AppGlobalData { WebsocketIp = "127.0.0.1", WebsocketPort = port, Account = "admin", UserId = 7, AId = 3 };
            ServiceLocator.SetLocatorProvider(() => new Locator(app));
        }

        public void Dispose()
        {
            _server.Stop();
        }

        /// <summary>
        /// 250 alarms of 100 a page are three pages, asked for from page 1 after the login; a page
        /// whose reply cannot be read is asked for again before the next one, and progress grows
        /// by a third with each page read. Main type 56 is read by the active-safety parser and
        /// has no column layout, so no language text is needed.
        /// </summary>
        [Fact]
        public void EveryPageIsRequestedOnceReadAndAFailedPageAgain()
        {
            _alarmServer.PageReplies.Enqueue("not json");
            var progress = new List<double>();
            var table = new DataTable();

            var ok = AlarmDataExportHelper.ExportPagedData("'A1','A2'", new DateTime(2024, 3, 5, 8, 9, 7), new DateTime(2024, 3, 6, 8, 9, 7),
                56, 2, 1, 250, 100, table, progress.Add).Result;

            Assert.True(ok);
            Assert.Equal("webLogin", (string)_alarmServer.Requests[0]["cmd"]);
            Assert.Equal("admin", (string)_alarmServer.Requests[0]["account"]);
            var pages = _alarmServer.Requests.Skip(1).ToList();
            Assert.Equal(new[] { 1, 1, 2, 3 }, pages.Select(p => (int)p["page"]));
            Assert.All(pages, p =>
            {
                Assert.Equal("getPeripheralAlarmList", (string)p["cmd"]);
                Assert.Equal("'A1','A2'", (string)p["devIdnos"]);
                Assert.Equal(100, (int)p["count"]);
                Assert.Equal(56, (int)p["mainType"]);
                Assert.Equal(2, (int)p["subType"]);
                Assert.Equal("2024-03-05 08:09:07", (string)p["startDate"]);
                Assert.Equal("2024-03-06 08:09:07", (string)p["endDate"]);
                // No handling status is sent as "0", every status.
                Assert.Equal("0", (string)p["result"]);
            });
            Assert.Equal(new[] { 0.333, 0.667, 1.0 }, progress.Select(p => Math.Round(p, 3)));
        }

        /// <summary>
        /// A page whose reply cannot be read is asked for three times in all, and then the export
        /// fails instead of asking for it on and on.
        /// </summary>
        [Fact]
        public void APageThatKeepsFailingFailsTheExport()
        {
            for (int i = 0; i < 10; i++)
            {
                _alarmServer.PageReplies.Enqueue("not json");
            }

            var export = AlarmDataExportHelper.ExportPagedData("'A1'", DateTime.Today, DateTime.Now, 56, 0, 0, 250, 100, new DataTable(), p => { });

            Assert.True(export.Wait(TimeSpan.FromSeconds(20)));
            Assert.False(export.Result);
            Assert.Equal(new[] { 1, 1, 1 }, _alarmServer.Requests.Skip(1).Select(p => (int)p["page"]));
        }

        [Fact]
        public void ARejectedLoginAsksForNoPage()
        {
            _alarmServer.LoginReply = "{\"status\":1}";
            var table = new DataTable();

            var ok = AlarmDataExportHelper.ExportPagedData("'A1'", DateTime.Today, DateTime.Now, 56, 0, 0, 250, 100, table, p => { }).Result;

            Assert.False(ok);
            Assert.Single(_alarmServer.Requests);
            Assert.Equal(0, table.Columns.Count);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private class AlarmServer
        {
            public readonly List<JObject> Requests = new List<JObject>();
            public readonly Queue<string> PageReplies = new Queue<string>();
            public string LoginReply = "{\"status\":0}";
        }

        /// <summary>
        /// Answers the login with LoginReply and each page with the next scripted reply, then with
        /// an empty page.
        /// </summary>
        private class AlarmSession : WebSocketBehavior
        {
            private readonly AlarmServer _alarmServer;

            public AlarmSession(AlarmServer alarmServer)
            {
                _alarmServer = alarmServer;
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                var request = JObject.Parse(e.Data);
                _alarmServer.Requests.Add(request);
                if ((string)request["cmd"] == "webLogin")
                {
                    Send(_alarmServer.LoginReply);
                    return;
                }
                Send(_alarmServer.PageReplies.Count > 0 ? _alarmServer.PageReplies.Dequeue() : "{\"status\":0,\"total\":250}");
            }
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly AppGlobalData _app;

            public Locator(AppGlobalData app)
            {
                _app = app;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return serviceType == typeof(AppGlobalData) ? _app : null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }
}
