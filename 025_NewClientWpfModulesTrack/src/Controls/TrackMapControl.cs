using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using CommonServiceLocator;
using NetworkCommonLib;
using NewClientWpf.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Newtonsoft.Json;
using Prism.Events;
using MarkerJsonModel = NewClientWpf.Model.JsonModel.MarkerJsonModel;
using ResizeMapModel = NewClientWpf.Model.ResizeMapModel;

namespace NewClientWpf.Modules.Track.Controls
{
    /// <summary>
    /// The track page's map window. The map itself is a separate program (MapClient.exe beside the
    /// client, a host program that this build does not contain) that embeds its window into this
    /// control. InitMap listens on a loopback port through NetworkCommonLib's TcpServerHelper and
    /// starts the map program with that port; the port is also the session's token. When the map
    /// program connects with EmbedMap, it is answered with InitSession (this window's handle and
    /// size) and the map counts as loaded. From then on the track page's requests reach it as
    /// NetMessages. Without the map program the window stays empty.
    /// </summary>
    public class TrackMapControl : UserControl
    {
        private const string MapProcessFileName = "MapClient.exe";

        /// <summary>
        /// TcpServerHelper is one listener per process and can listen only once, so the port is
        /// chosen once and kept for every session.
        /// </summary>
        private static readonly object ListenLock = new object();
        private static int _listenPort;

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Ids of the vehicle status marks put on the map, so they can be removed again.
        /// </summary>
        private readonly List<uint> _statusMarkerIds = new List<uint>();
        private HostModel _hostModel;
        private volatile bool _isSessionInitialized;

        public TrackMapControl()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Subscribe();
        }

        /// <summary>
        /// The loopback port the map program connects to, which is also the session's token; 0
        /// until InitMap.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// Runs on the UI thread: the window's handle and size are read here for the InitSession
        /// answer, which is sent from the receive thread.
        /// </summary>
        public void InitMap()
        {
            _hostModel = new HostModel
            {
                HostHandle = Handle.ToInt32(),
                HostWidth = Width,
                HostHeight = Height
            };
            Port = Listen();
            TcpServerHelper.Instance.RegisterReceiveDataHander(Port, OnReceiveFromMap);

            var fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, MapProcessFileName);
            if (!File.Exists(fileName))
            {
                CommonHelper.LogDebug("track map program not found: " + fileName);
                return;
            }
            RegisterMapProcess(Process.Start(new ProcessStartInfo(fileName, Port.ToString()) { UseShellExecute = false }));
        }

        /// <summary>
        /// The shell closes the map programs it was told of when it closes.
        /// </summary>
        private static void RegisterMapProcess(Process process)
        {
            UserHelper.Instance.AddMapClientProcessId(process.Id);
        }

        /// <summary>
        /// True once the map program has embedded and been given its session.
        /// </summary>
        public bool IsMapLoadComplete()
        {
            return _isSessionInitialized;
        }

        private static int Listen()
        {
            lock (ListenLock)
            {
                if (_listenPort == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                    TcpServerHelper.Instance.Listen(port);
                    _listenPort = port;
                }
                return _listenPort;
            }
        }

        private void OnReceiveFromMap(NetMessage message)
        {
            if (message.MsgType == CommandType.EmbedMap)
            {
                TcpServerHelper.Instance.InitSession(Port, _hostModel);
                _isSessionInitialized = true;
            }
        }

        private void SendToMap(int commandType, object data)
        {
            TcpServerHelper.Instance.SendMessage(new NetMessage
            {
                Token = Port,
                MsgType = commandType,
                Data = data == null ? null : JsonConvert.SerializeObject(data)
            });
        }

        private void Subscribe()
        {
            _eventAggregator.GetEvent<TrackResizeMapEvent>().Subscribe(OnResizeMap);
            _eventAggregator.GetEvent<DrawTrackSegmentsEvent>().Subscribe(OnDrawTrackSegments);
            _eventAggregator.GetEvent<BeginPlayEvent>().Subscribe(OnBeginPlay);
            _eventAggregator.GetEvent<ClearTrackDataEvent>().Subscribe(OnClearTrackData);
            _eventAggregator.GetEvent<AddVehicleStatusToMap>().Subscribe(OnAddVehicleStatus);
            _eventAggregator.GetEvent<AddVehicleStatusClearMarkToMap>().Subscribe(OnClearVehicleStatus);
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(OnClosingShell);
        }

        private void OnResizeMap(ResizeMapModel model)
        {
            SendToMap(CommandType.ResizeMap, model);
        }

        /// <summary>
        /// The map draws the segments and plays the track along them. Only the values a map shows
        /// are sent with each point.
        /// </summary>
        private void OnDrawTrackSegments(List<TrackSegmentModel> segments)
        {
            SendToMap(CommandType.DrawTrack, segments.Select(s => new
            {
                s.SegmentId,
                s.SegmentType,
                s.TrackColor,
                s.StartTime,
                s.EndTime,
                TrackPoints = s.TrackPoints.Select(t => new
                {
                    t.Longitude,
                    t.Latitude,
                    t.GpsTime,
                    t.Spd,
                    t.VehiDirection,
                    t.VehicleStatus,
                    t.VehicleNo,
                    t.IsParking,
                    t.ParkingTimeStatus,
                    t.AlarmInfo
                })
            }));
        }

        /// <summary>
        /// Resumes a paused playback.
        /// </summary>
        private void OnBeginPlay(bool play)
        {
            SendToMap(CommandType.BeginPlay, play);
        }

        private void OnClearTrackData(string p)
        {
            SendToMap(CommandType.DelTrack, null);
        }

        private void OnAddVehicleStatus(MarkerJsonModel marker)
        {
            if (!_statusMarkerIds.Contains(marker.MarkerId))
            {
                _statusMarkerIds.Add(marker.MarkerId);
            }
            SendToMap(CommandType.InsertMarker, marker);
        }

        private void OnClearVehicleStatus(bool p)
        {
            _statusMarkerIds.ForEach(id => SendToMap(CommandType.RemoveMarkerFromMap, id));
            _statusMarkerIds.Clear();
        }

        /// <summary>
        /// The map program was started by this control, so it is told to close with the client.
        /// </summary>
        private void OnClosingShell(bool p)
        {
            SendToMap(CommandType.CloseClient, null);
        }
    }
}
