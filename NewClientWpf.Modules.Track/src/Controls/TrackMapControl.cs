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
    /// The control keeps the drawn track and plays it on its own timer, one point a tick: the map
    /// is told where the vehicle is, and the side bar's slider and the point list follow.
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

        /// <summary>
        /// One point is played every PlayBaseInterval / speed ms; the side bar's speed runs 1–10
        /// and starts at 5.
        /// </summary>
        private const int PlayBaseInterval = 500;
        private const int DefaultPlaySpeed = 5;

        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Ids of the vehicle status marks put on the map, so they can be removed again.
        /// </summary>
        private readonly List<uint> _statusMarkerIds = new List<uint>();
        private HostModel _hostModel;
        private volatile bool _isSessionInitialized;
        private readonly Timer _playTimer = new Timer { Interval = PlayBaseInterval / DefaultPlaySpeed };
        /// <summary>
        /// The drawn track. Its points, in order, are the rows of the point list.
        /// </summary>
        private List<TrackSegmentModel> _segments = new List<TrackSegmentModel>();
        private List<TrackModel> _points = new List<TrackModel>();
        /// <summary>
        /// Index in _points of the point the vehicle stands on.
        /// </summary>
        private int _position;
        private bool _showTrackPoints;
        private bool _showParkingOrAlarmPoints;

        public TrackMapControl()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _playTimer.Tick += OnPlayTick;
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
            _eventAggregator.GetEvent<PausePlayTrackEvent>().Subscribe(OnPausePlay);
            _eventAggregator.GetEvent<StopPlayTrackEvent>().Subscribe(OnStopPlay);
            _eventAggregator.GetEvent<SetPlaySpeedEvent>().Subscribe(OnSetPlaySpeed);
            _eventAggregator.GetEvent<AdjustPlayTrackPositionEvent>().Subscribe(OnAdjustPlayPosition);
            _eventAggregator.GetEvent<SelectTrackPointEvent>().Subscribe(OnSelectTrackPoint);
            _eventAggregator.GetEvent<SetDisplayTrackPointEvent>().Subscribe(OnDisplayTrackPoints);
            _eventAggregator.GetEvent<SetDisplayTrackParkingPointEvent>().Subscribe(OnDisplayParkingOrAlarmPoints);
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
        /// The first Play: the track is drawn and played from its first point.
        /// </summary>
        private void OnDrawTrackSegments(List<TrackSegmentModel> segments)
        {
            // The side bar reuses its list for the next track, so a copy is kept.
            _segments = new List<TrackSegmentModel>(segments);
            _points = _segments.SelectMany(s => s.TrackPoints).ToList();
            _position = 0;
            DrawTrack();
            if (_points.Count == 0)
            {
                return;
            }
            ShowPosition();
            OnBeginPlay(true);
        }

        /// <summary>
        /// Sends the kept track, and then the points that the side bar's display settings mark.
        /// </summary>
        private void DrawTrack()
        {
            SendToMap(CommandType.DrawTrack, _segments.Select(s => new
            {
                s.SegmentId,
                s.SegmentType,
                s.TrackColor,
                s.StartTime,
                s.EndTime,
                TrackPoints = s.TrackPoints.Select(MapPoint)
            }));
            var marked = _points.Where(t => _showTrackPoints || _showParkingOrAlarmPoints && (t.IsParking || !string.IsNullOrEmpty(t.AlarmInfo))).Select(MapPoint).ToList();
            if (marked.Count > 0)
            {
                SendToMap(CommandType.AddTrackPoint, marked);
            }
        }

        /// <summary>
        /// Only the values a map shows are sent with each point.
        /// </summary>
        private static object MapPoint(TrackModel t)
        {
            return new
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
            };
        }

        /// <summary>
        /// Plays or holds the track from where the vehicle stands, so a paused or moved playback
        /// resumes there.
        /// </summary>
        private void OnBeginPlay(bool play)
        {
            if (play && _points.Count > 0)
            {
                _playTimer.Start();
            }
            else
            {
                _playTimer.Stop();
            }
            SendToMap(CommandType.BeginPlay, play);
        }

        private void OnPausePlay(string p)
        {
            OnBeginPlay(false);
        }

        /// <summary>
        /// The next Play draws the track again from its start.
        /// </summary>
        private void OnStopPlay(string p)
        {
            OnBeginPlay(false);
            _position = 0;
        }

        private void OnSetPlaySpeed(int speed)
        {
            _playTimer.Interval = PlayBaseInterval / speed;
        }

        /// <summary>
        /// The slider's value (0–100) picks the point; the side bar's BeginPlay goes on from
        /// there.
        /// </summary>
        private void OnAdjustPlayPosition(double progress)
        {
            if (_points.Count == 0)
            {
                return;
            }
            _position = (int)Math.Round(progress * (_points.Count - 1) / 100);
            ShowPosition();
        }

        private void OnPlayTick(object sender, EventArgs e)
        {
            if (_position < _points.Count - 1)
            {
                _position++;
                ShowPosition();
            }
            if (_position >= _points.Count - 1)
            {
                _playTimer.Stop();
                SendToMap(CommandType.DrawTrackCompleted, null);
                _eventAggregator.GetEvent<FinishPlayTrackEvent>().Publish(string.Empty);
            }
        }

        /// <summary>
        /// Moves the vehicle on the map to the playing point; the side bar's slider (0–100) and
        /// the point list follow.
        /// </summary>
        private void ShowPosition()
        {
            SendToMap(CommandType.UpdateTrackPoint, MapPoint(_points[_position]));
            _eventAggregator.GetEvent<ReportPlayTrackProgressEvent>().Publish(_points.Count > 1 ? _position * 100.0 / (_points.Count - 1) : 100);
            _eventAggregator.GetEvent<LocateTrackPointInGridEvent>().Publish(_position);
        }

        /// <summary>
        /// A row or speed-curve point chosen in the monitor is shown on the map.
        /// </summary>
        private void OnSelectTrackPoint(TrackModel point)
        {
            SendToMap(CommandType.SelectTrack, MapPoint(point));
        }

        private void OnDisplayTrackPoints(bool show)
        {
            _showTrackPoints = show;
            Redraw();
        }

        private void OnDisplayParkingOrAlarmPoints(bool show)
        {
            _showParkingOrAlarmPoints = show;
            Redraw();
        }

        /// <summary>
        /// The protocol removes no single point, so a changed display setting draws the kept track
        /// again, with the vehicle where it stands.
        /// </summary>
        private void Redraw()
        {
            if (_points.Count == 0)
            {
                return;
            }
            SendToMap(CommandType.DelTrack, null);
            DrawTrack();
            ShowPosition();
        }

        private void OnClearTrackData(string p)
        {
            _playTimer.Stop();
            _segments.Clear();
            _points.Clear();
            _position = 0;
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
