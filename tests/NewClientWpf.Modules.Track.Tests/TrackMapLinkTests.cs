using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonServiceLocator;
using NetworkCommonLib;
using NewClientWpf.Model;
using NewClientWpf.Modules.Track.Controls;
using NewClientWpf.Modules.TrackMonitor.ViewModel;
using NewClientWpf.PubStubEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Xunit;
using MarkerJsonModel = NewClientWpf.Model.JsonModel.MarkerJsonModel;
using ResizeMapModel = NewClientWpf.Model.ResizeMapModel;

namespace NewClientWpf.Modules.Track.Tests
{
    /// <summary>
    /// The track page's map link, with this test as the map program: it connects to the port the
    /// control listens on, embeds, and reads what the track page sends it.
    /// </summary>
    public class TrackMapLinkTests : IClassFixture<XDisplay>
    {
        [Fact]
        public void TheMapProgramEmbedsGetsItsSessionAndThenTheTrackRequests()
        {
            var events = new EventAggregator();
            var map = NewMap(events);

            // No map program beside the tests: nothing is started and the map stays empty.
            Assert.False(map.IsMapLoadComplete());

            using (var program = new MapProgram(map))
            {
                var host = JsonConvert.DeserializeObject<HostModel>(program.Session.Data);
                Assert.Equal(map.Handle.ToInt32(), host.HostHandle);
                Assert.Equal(640, host.HostWidth);
                // The flag is set on the receive thread just after the answer is sent.
                Assert.True(SpinWait.SpinUntil(map.IsMapLoadComplete, 5000));

                events.GetEvent<TrackResizeMapEvent>().Publish(new ResizeMapModel { HostHandle = 7, NewWidth = 800, NewHeight = 600 });
                var resize = program.Next();
                Assert.Equal(CommandType.ResizeMap, resize.MsgType);
                Assert.Equal(800, JsonConvert.DeserializeObject<NetworkCommonLib.ResizeMapModel>(resize.Data).NewWidth);

                events.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
                Assert.Equal(CommandType.DelTrack, program.Next().MsgType);

                // Status marks put on the map are removed by their ids, each once.
                events.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel { MarkerId = 41, MarkerName = "start" });
                events.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel { MarkerId = 42, MarkerName = "end" });
                Assert.Equal(CommandType.InsertMarker, program.Next().MsgType);
                Assert.Equal(42u, JsonConvert.DeserializeObject<MarkerJsonModel>(program.Next().Data).MarkerId);
                events.GetEvent<AddVehicleStatusClearMarkToMap>().Publish(true);
                events.GetEvent<AddVehicleStatusClearMarkToMap>().Publish(true);
                events.GetEvent<ClosingShellEvent>().Publish(true);
                var removed = program.Next();
                Assert.Equal(CommandType.RemoveMarkerFromMap, removed.MsgType);
                Assert.Equal("41", removed.Data);
                Assert.Equal("42", program.Next().Data);
                Assert.Equal(CommandType.CloseClient, program.Next().MsgType);
            }
        }

        /// <summary>
        /// The side bar's Play draws the track, Pause holds it, the slider moves it and Play goes on
        /// to the end; the slider, the point list and the map follow the playing point.
        /// </summary>
        [Fact]
        public void TheTrackPlaysPausesJumpsAndFinishesOnTheControlsTimer()
        {
            var events = new EventAggregator();
            var map = NewMap(events);
            var published = new List<string>();
            events.GetEvent<ReportPlayTrackProgressEvent>().Subscribe(p => published.Add("progress " + p), true);
            events.GetEvent<LocateTrackPointInGridEvent>().Subscribe(i => published.Add("row " + i), true);
            events.GetEvent<FinishPlayTrackEvent>().Subscribe(p => published.Add("finish"), true);
            var points = Enumerable.Range(0, 5).Select(i => new TrackModel { Longitude = "114.1" + i, Latitude = "22.5" }).ToList();

            using (var program = new MapProgram(map))
            {
                events.GetEvent<SetPlaySpeedEvent>().Publish(10);
                events.GetEvent<DrawTrackSegmentsEvent>().Publish(new List<TrackSegmentModel>
                {
                    new TrackSegmentModel { SegmentId = 1, TrackColor = "FF0000", TrackPoints = points.Take(3).ToList() },
                    new TrackSegmentModel { SegmentId = 2, TrackColor = "00FF00", TrackPoints = points.Skip(3).ToList() }
                });
                Pump(() => published.Contains("row 2"));
                events.GetEvent<PausePlayTrackEvent>().Publish(string.Empty);
                Pump(() => false, 250);
                Assert.Equal(new[] { "progress 0", "row 0", "progress 25", "row 1", "progress 50", "row 2" }, published);

                events.GetEvent<AdjustPlayTrackPositionEvent>().Publish(30);
                events.GetEvent<BeginPlayEvent>().Publish(true);
                Pump(() => published.Contains("finish"));
                Assert.Equal(new[] { "progress 25", "row 1", "progress 50", "row 2", "progress 75", "row 3", "progress 100", "row 4", "finish" }, published.Skip(6));

                var draw = program.Next();
                Assert.Equal(CommandType.DrawTrack, draw.MsgType);
                Assert.Equal("114.13", (string)JArray.Parse(draw.Data)[1]["TrackPoints"][0]["Longitude"]);
                var told = new List<string>();
                for (var message = program.Next(); message.MsgType != CommandType.DrawTrackCompleted; message = program.Next())
                {
                    told.Add(message.MsgType == CommandType.UpdateTrackPoint ? (string)JObject.Parse(message.Data)["Longitude"] : message.MsgType + " " + message.Data);
                }
                var play = CommandType.BeginPlay + " true";
                var pause = CommandType.BeginPlay + " false";
                Assert.Equal(new[] { "114.10", play, "114.11", "114.12", pause, "114.11", play, "114.12", "114.13", "114.14" }, told);
            }
        }

        /// <summary>
        /// A row the user selects in the point list is shown on the map; a row the list selects
        /// itself during playback is not sent back.
        /// </summary>
        [Fact]
        public void ARowTheUserSelectsIsShownOnTheMap()
        {
            var events = new EventAggregator();
            var map = NewMap(events);
            var monitor = new TrackMonitorViewModel(events, new AppGlobalData());
            using (var program = new MapProgram(map))
            {
                monitor.IsAutoPlayTrace = true;
                monitor.SelectedTrack = new TrackModel { Longitude = "114.1" };
                monitor.SelectedTrack = new TrackModel { Longitude = "114.2" };
                var shown = program.Next();
                Assert.Equal(CommandType.SelectTrack, shown.MsgType);
                Assert.Equal("114.2", (string)JObject.Parse(shown.Data)["Longitude"]);
            }
        }

        [Fact]
        public void AMapProgramThatConnectsAgainIsAnswered()
        {
            var map = NewMap(new EventAggregator());
            new MapProgram(map).Dispose();
            using (var restarted = new MapProgram(map))
            {
                Assert.Equal(map.Handle.ToInt32(), JsonConvert.DeserializeObject<HostModel>(restarted.Session.Data).HostHandle);
            }
        }

        private static TrackMapControl NewMap(IEventAggregator events)
        {
            var locator = new Locator(events);
            ServiceLocator.SetLocatorProvider(() => locator);
            var map = new TrackMapControl { Width = 640, Height = 480 };
            map.InitMap();
            return map;
        }

        /// <summary>
        /// The control's timer ticks in this thread's message loop, which runs here until done or
        /// for the given time.
        /// </summary>
        private static void Pump(Func<bool> done, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// The map program: it connects, embeds and is answered with its session. Messages sent
        /// one after another can arrive in one read: each read is split into its messages.
        /// </summary>
        private sealed class MapProgram : IDisposable
        {
            private readonly TcpClient _client = new TcpClient();
            private readonly Queue<NetMessage> _pending = new Queue<NetMessage>();

            public MapProgram(TrackMapControl map)
            {
                _client.Connect(IPAddress.Loopback, map.Port);
                _client.ReceiveTimeout = 5000;
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new NetMessage { Token = map.Port, MsgType = CommandType.EmbedMap }));
                _client.GetStream().Write(bytes, 0, bytes.Length);
                Session = Next();
                Assert.Equal(CommandType.EmbedMap, Session.MsgType);
            }

            public NetMessage Session { get; }

            public NetMessage Next()
            {
                if (_pending.Count == 0)
                {
                    var buffer = new byte[64 * 1024];
                    var count = _client.GetStream().Read(buffer, 0, buffer.Length);
                    var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(buffer, 0, count))) { SupportMultipleContent = true };
                    while (reader.Read())
                    {
                        _pending.Enqueue(new JsonSerializer().Deserialize<NetMessage>(reader));
                    }
                }
                return _pending.Dequeue();
            }

            /// <summary>
            /// Closes the link and waits until the control's side has dropped it too, so the next
            /// program is bound anew.
            /// </summary>
            public void Dispose()
            {
                _client.Client.Shutdown(SocketShutdown.Send);
                while (_client.GetStream().Read(new byte[4096], 0, 4096) > 0)
                {
                }
                _client.Close();
                Thread.Sleep(50);
            }
        }

        private class Locator : ServiceLocatorImplBase
        {
            private readonly IEventAggregator _events;

            public Locator(IEventAggregator events)
            {
                _events = events;
            }

            protected override object DoGetInstance(Type serviceType, string key)
            {
                return serviceType == typeof(IEventAggregator) ? _events : null;
            }

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
            {
                return new object[0];
            }
        }
    }

    /// <summary>
    /// Windows Forms under Mono needs an X display: when none is set, a private Xvfb is started
    /// for the tests and stopped after them.
    /// </summary>
    public sealed class XDisplay : IDisposable
    {
        private readonly Process _xvfb;

        public XDisplay()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix || !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                return;
            }
            var number = 100 + Process.GetCurrentProcess().Id % 800;
            _xvfb = Process.Start(new ProcessStartInfo("Xvfb", ":" + number + " -nolisten tcp") { UseShellExecute = false });
            for (var i = 0; i < 100 && !File.Exists("/tmp/.X11-unix/X" + number); i++)
            {
                Thread.Sleep(50);
            }
            Environment.SetEnvironmentVariable("DISPLAY", ":" + number);
        }

        public void Dispose()
        {
            if (_xvfb != null && !_xvfb.HasExited)
            {
                _xvfb.Kill();
            }
        }
    }
}
