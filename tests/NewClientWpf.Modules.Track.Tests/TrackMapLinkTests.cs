using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CommonServiceLocator;
using NetworkCommonLib;
using NewClientWpf.Model;
using NewClientWpf.Modules.Track.Controls;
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
    public class TrackMapLinkTests
    {
        [Fact]
        public void TheMapProgramEmbedsGetsItsSessionAndThenTheTrackRequests()
        {
            using (new XDisplay())
            {
                var events = new EventAggregator();
                var locator = new Locator(events);
                ServiceLocator.SetLocatorProvider(() => locator);
                var map = new TrackMapControl { Width = 640, Height = 480 };

                // No map program beside the tests: nothing is started and the map stays empty.
                map.InitMap();
                Assert.False(map.IsMapLoadComplete());

                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, map.Port);
                    client.ReceiveTimeout = 5000;
                    var stream = client.GetStream();
                    var reader = new MapReader(stream);
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new NetMessage { Token = map.Port, MsgType = CommandType.EmbedMap }));
                    stream.Write(bytes, 0, bytes.Length);

                    var session = reader.Next();
                    Assert.Equal(CommandType.EmbedMap, session.MsgType);
                    var host = JsonConvert.DeserializeObject<HostModel>(session.Data);
                    Assert.Equal(map.Handle.ToInt32(), host.HostHandle);
                    Assert.Equal(640, host.HostWidth);
                    Assert.True(map.IsMapLoadComplete());

                    events.GetEvent<TrackResizeMapEvent>().Publish(new ResizeMapModel { HostHandle = 7, NewWidth = 800, NewHeight = 600 });
                    var resize = reader.Next();
                    Assert.Equal(CommandType.ResizeMap, resize.MsgType);
                    Assert.Equal(800, JsonConvert.DeserializeObject<NetworkCommonLib.ResizeMapModel>(resize.Data).NewWidth);

                    var point = new TrackModel { Longitude = "114.1", Latitude = "22.5", GpsTime = new DateTime(2024, 5, 1, 8, 0, 0), VehicleBackgroundColor = new object() };
                    events.GetEvent<DrawTrackSegmentsEvent>().Publish(new List<TrackSegmentModel>
                    {
                        new TrackSegmentModel { SegmentId = 3, TrackColor = "FF0000", TrackPoints = { point } }
                    });
                    var draw = reader.Next();
                    Assert.Equal(CommandType.DrawTrack, draw.MsgType);
                    var segment = JArray.Parse(draw.Data)[0];
                    Assert.Equal(3, (int)segment["SegmentId"]);
                    Assert.Equal("114.1", (string)segment["TrackPoints"][0]["Longitude"]);

                    events.GetEvent<BeginPlayEvent>().Publish(true);
                    Assert.Equal(CommandType.BeginPlay, reader.Next().MsgType);
                    events.GetEvent<ClearTrackDataEvent>().Publish(string.Empty);
                    Assert.Equal(CommandType.DelTrack, reader.Next().MsgType);

                    // Status marks put on the map are removed by their ids, each once.
                    events.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel { MarkerId = 41, MarkerName = "start" });
                    events.GetEvent<AddVehicleStatusToMap>().Publish(new MarkerJsonModel { MarkerId = 42, MarkerName = "end" });
                    Assert.Equal(CommandType.InsertMarker, reader.Next().MsgType);
                    Assert.Equal(42u, JsonConvert.DeserializeObject<MarkerJsonModel>(reader.Next().Data).MarkerId);
                    events.GetEvent<AddVehicleStatusClearMarkToMap>().Publish(true);
                    events.GetEvent<AddVehicleStatusClearMarkToMap>().Publish(true);
                    events.GetEvent<ClosingShellEvent>().Publish(true);
                    var removed = reader.Next();
                    Assert.Equal(CommandType.RemoveMarkerFromMap, removed.MsgType);
                    Assert.Equal("41", removed.Data);
                    Assert.Equal("42", reader.Next().Data);
                    Assert.Equal(CommandType.CloseClient, reader.Next().MsgType);
                }
            }
        }

        /// <summary>
        /// Messages sent one after another can arrive in one read: each read is split into its
        /// messages.
        /// </summary>
        private class MapReader
        {
            private readonly NetworkStream _stream;
            private readonly Queue<NetMessage> _pending = new Queue<NetMessage>();

            public MapReader(NetworkStream stream)
            {
                _stream = stream;
            }

            public NetMessage Next()
            {
                if (_pending.Count == 0)
                {
                    var buffer = new byte[64 * 1024];
                    var count = _stream.Read(buffer, 0, buffer.Length);
                    var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(buffer, 0, count))) { SupportMultipleContent = true };
                    while (reader.Read())
                    {
                        _pending.Enqueue(new JsonSerializer().Deserialize<NetMessage>(reader));
                    }
                }
                return _pending.Dequeue();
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
    /// and stopped after the test.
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
