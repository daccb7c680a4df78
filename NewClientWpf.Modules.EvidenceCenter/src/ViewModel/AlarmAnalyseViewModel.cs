/*
 * Runs the evidence-analysis dialog for one peripheral alarm held in SrcData. OnLoaded resets the
 * view state, fills the health-code, identity and illegal-report panels, and starts a background
 * task that downloads the alarm's zip attachment, extracts it under the temp folder and sorts the
 * files into image, audio, video and text lists. A track file from the text list is decoded into
 * _vehicleTrackDatas. That list feeds the speed chart, the map route published by DrawTrack, and
 * the per-point map and gauge updates driven by the player's progress index. Playback commands
 * publish Prism events to the video view and keep IsPlaying and _isPaused in step, and OnUnloaded
 * stops playback and clears the track. Work done off the UI thread sends its property changes
 * through DispatcherHelper.CheckBeginInvokeOnUI.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Media;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs.AlarmBody;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.EnumDefine;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.EvidenceCenter.Dto;
using NewClientWpf.Modules.EvidenceCenter.Event;
using NewClientWpf.Modules.EvidenceCenter.Model;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;

namespace NewClientWpf.Modules.EvidenceCenter.ViewModel
{
    /// <summary>
    /// Exported for MEF, but the parameterless importing constructor takes its services from
    /// ServiceLocator rather than as parameters. Per-alarm state is reset in OnLoaded, not in the
    /// constructor, so any new per-alarm field needs resetting there as well.
    /// </summary>
    [Export]
    public class AlarmAnalyseViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Track points decoded from the .bin or .vdr attachment, in file order. A position in this
        /// list is the index carried by ReportVideoPlayProgressEvent, and its count is what
        /// SetVideoTimeLineEvent publishes. It is cleared before each decode and in OnUnloaded.
        /// </summary>
        private readonly List<AlarmTrackDataModel> _vehicleTrackDatas = new List<AlarmTrackDataModel>();
        private IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        private readonly IAppSettingService _appSettingService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Used by GetDriverInfo to send the driver-library query over the WebSocket connection and
        /// receive the JSON reply in a callback.
        /// </summary>
        private readonly IJt808NetService _webNetService;

        /// <summary>
        /// Lets OnReplayVideo tell a resume apart from a restart. Only OnPausePlayVideo sets it to
        /// true; both stop handlers and OnPlayVideo clear it.
        /// </summary>
        private bool _isPaused;
        /// <summary>
        /// Plays .wav attachments in-process. It is stopped whenever a video or an image is chosen,
        /// and disposed in OnUnloaded.
        /// </summary>
        private readonly SoundPlayer _audioPlayer;
        /// <summary>
        /// Supplies AreaList for the region selector and performs the upload in UploadVideo.
        /// </summary>
        private UpdateIllegalReport UpdateIR;
        private Visibility _MapVisibility;
        /// <summary>
        /// Set from outside the dialog and compared with 201 in OnLoaded to choose the
        /// illegal-report layout. Its property raises no change notification.
        /// </summary>
        private int _AlermType;
        private UpdateIllegalReport.Area _SelectArea;
        private Visibility _IllegalReportingVisibility = Visibility.Hidden;
        private string _Address;
        private DateTime _IllegalTime;
        private DateTime _PhoteTime;
        private string _longitude;
        private string _latitude;
        private string _Location;
        private string _VideoUrl;
        private bool _showOverspeed;
        private string _overspeedThreshold;
        private bool _showDriverMatchSuc;
        private bool _showDriverMatchFailed;
        private string _similarThreshold;
        private bool _showSimilarThreshold;
        private double _similarValue;
        /// <summary>
        /// Starts as true. LoadDriverIdentityInfoByBlack sets it to false for blacklist alarms, and
        /// GetAlarmAttachments then uses the first attachment as PicUrl.
        /// </summary>
        private bool _IsDriver = true;
        private string _compareType;
        private string _faceId;
        private string _picFormat;
        private string _picUrl;
        private string _platformPhotoUrl;
        private string _compareResult;
        private bool _showTemperature;
        private int _playSpeed;
        private string _ySpdTitle;
        private string _speed;
        private double _gpsSpeed;

        private bool _isLoading;

        private bool _showCancel;

        private string _loadingTip;

        private bool _isPlaying;

        private bool _showImage;

        private string _currentImageUrl;

        private bool _showHealthCode;
        private SolidColorBrush _healthCodeColor;
        private SolidColorBrush _healthCodeBgColor;
        private SolidColorBrush _healthCodeFgColor;
        private string _healthCode;
        private string _nuleicAcidPeriod;
        private string _nuleicAcidTime;
        private string _nuleicAcidResult;
        private string _vaccinationInfo;
        private string _lastVaccinationDate;
        private bool _showKeyword;

        /// <summary>
        /// The order of the calls matters. _eventAggregator must be resolved before InitLocal,
        /// because InitLocal sets PlaySpeed and that setter publishes through it. InitSpeedCurve
        /// must create TrackValues before any reset of the curve runs.
        /// </summary>
        [ImportingConstructor]
        public AlarmAnalyseViewModel()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appSettingService = ServiceLocator.Current.GetInstance<IAppSettingService>();
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _audioPlayer = new SoundPlayer();
            InitSpeedCurve();
            InitLocal();
            InitDataSource();
            Subscribe();
            InitCommand();
            UpdateIR = new UpdateIllegalReport(_eventAggregator);
            AreaList = UpdateIR.AreaList;
            // Indexing [0] needs UpdateIllegalReport to provide at least one area. OnLoaded may
            // later replace this default with the area whose name appears in the resolved address.
            SelectArea = AreaList[0];
        }

        public ICommand PlayVideoCommand { get; private set; }
        public ICommand ReplayVideoCommand { get; private set; }
        public ICommand PausePlayVideoCommand { get; private set; }
        public ICommand StopPlayVideoCommand { get; private set; }
        public ICommand CancelDownloadCommand { get; private set; }
        public ICommand ShowAttachmentCommand { get; private set; }
        public ICommand ShowFileCommand { get; private set; }
        public ICommand UpLoadCommand { get; private set; }
        public ICommand PreviewMouseRightButtonDownCommand { get; private set; }

        /// <summary>
        /// Kept as one instance for the life of the view model. OnLoaded calls MemberClone on it
        /// with a new model instead of assigning a new object, so bindings and the PositionManager
        /// request keep referring to the same object.
        /// </summary>
        public AnalyseAlarmModel CurrentData { get; private set; }
        public AlarmAttachmentModel CurrentVideo { get; private set; }
        /// <summary>
        /// Must be assigned before OnLoaded runs. Every per-alarm value in OnLoaded, and the device
        /// lookups during track decoding, read from it.
        /// </summary>
        public PeripheralAlarmModel SrcData { get; set; }
        /// <summary>
        /// Built once in InitSpeedCurve with a time-based mapper. Its single line series is bound
        /// to TrackValues.
        /// </summary>
        public SeriesCollection Series { get; set; }
        /// <summary>
        /// Turns an X-axis value in seconds back into an HH:mm:ss label; the reverse of the
        /// mapper's X projection.
        /// </summary>
        public Func<double, string> Formatter { get; set; }
        /// <summary>
        /// Speed points for the chart. ResetSpeedCurveAndGauge clears this collection and refills
        /// it from _vehicleTrackDatas.
        /// </summary>
        public ChartValues<DateModel> TrackValues { get; set; }
        /// <summary>
        /// The Value strings hold the integer form of PlaySpeedRatio; the selected value reaches
        /// PlaySpeed through binding.
        /// </summary>
        public List<KeyValueModel> PlaySpeedSource { get; private set; }
        public ObservableCollection<AlarmAttachmentModel> AlarmImageList { get; private set; }
        public ObservableCollection<AlarmAttachmentModel> AlarmVideoList { get; private set; }
        public ObservableCollection<AlarmAttachmentModel> AlarmAudioList { get; private set; }
        public ObservableCollection<AlarmAttachmentModel> AlarmTextList { get; private set; }
        /// <summary>
        /// Holds videos, then audio, then images, filled in that order by GetAlarmAttachments.
        /// Text-list files are not included. Selection is kept through each item's IsSelected,
        /// which the command handlers clear on the other items.
        /// </summary>
        public ObservableCollection<AlarmAttachmentModel> AlarmAttachs { get; private set; }
        public ObservableCollection<UpdateIllegalReport.Area> AreaList { get; private set; }



        public Visibility IllegalReportingVisibility
        {
            get => _IllegalReportingVisibility;
            set => Set(() => IllegalReportingVisibility, ref _IllegalReportingVisibility, value);
        }

        public Visibility MapVisibility
        {
            get => _MapVisibility;
            set => Set(() => MapVisibility, ref _MapVisibility, value);
        }

        /// <summary>
        /// A plain field-backed property with no Set call, so the UI is not told when it changes.
        /// </summary>
        public int AlermType { get => _AlermType; set => _AlermType = value; }

        public UpdateIllegalReport.Area SelectArea
        {
            get => _SelectArea;
            set => Set(() => SelectArea, ref _SelectArea, value);
        }

        public string Address
        {
            get => _Address;
            set => Set(() => Address, ref _Address, value);
        }

        public DateTime IllegalTime
        {
            get => _IllegalTime;
            set => Set(() => IllegalTime, ref _IllegalTime, value);
        }

        public DateTime PhoteTime
        {
            get => _PhoteTime;
            set => Set(() => PhoteTime, ref _PhoteTime, value);
        }

        public string longitude
        {
            get => _longitude;
            set => Set(() => longitude, ref _longitude, value);
        }

        public string latitude
        {
            get => _latitude;
            set => Set(() => latitude, ref _latitude, value);
        }

        public string Location
        {
            get => _Location;
            set => Set(() => Location, ref _Location, value);
        }

        public string VideoUrl
        {
            get => _VideoUrl;
            set => Set(() => VideoUrl, ref _VideoUrl, value);
        }

        public bool ShowOverspeed
        {
            get => _showOverspeed;
            set => Set(() => ShowOverspeed, ref _showOverspeed, value);
        }

        public string OverspeedThreshold
        {
            get => _overspeedThreshold;
            set => Set(() => OverspeedThreshold, ref _overspeedThreshold, value);
        }

        public bool ShowDriverMatchSuc
        {
            get => _showDriverMatchSuc;
            set => Set(() => ShowDriverMatchSuc, ref _showDriverMatchSuc, value);
        }

        public bool ShowDriverMatchFailed
        {
            get => _showDriverMatchFailed;
            set => Set(() => ShowDriverMatchFailed, ref _showDriverMatchFailed, value);
        }

        public string SimilarThreshold
        {
            get => _similarThreshold;
            set => Set(() => SimilarThreshold, ref _similarThreshold, value);
        }

        public bool ShowSimilarThreshold
        {
            get => _showSimilarThreshold;
            set => Set(() => ShowSimilarThreshold, ref _showSimilarThreshold, value);
        }

        public double SimilarValue
        {
            get => _similarValue;
            set => Set(() => SimilarValue, ref _similarValue, value);
        }

        public string CompareType
        {
            get => _compareType;
            set => Set(() => CompareType, ref _compareType, value);
        }

        public string FaceId
        {
            get => _faceId;
            set => Set(() => FaceId, ref _faceId, value);
        }

        public string PicFormat
        {
            get => _picFormat;
            set => Set(() => PicFormat, ref _picFormat, value);
        }

        public string PicUrl
        {
            get => _picUrl;
            set => Set(() => PicUrl, ref _picUrl, value);
        }

        public string PlatformPhotoUrl
        {
            get => _platformPhotoUrl;
            set => Set(() => PlatformPhotoUrl, ref _platformPhotoUrl, value);
        }

        public string CompareResult
        {
            get => _compareResult;
            set => Set(() => CompareResult, ref _compareResult, value);
        }

        public bool IsDriver
        {
            get => _IsDriver;
            set => Set(() => IsDriver, ref _IsDriver, value);
        }

        public bool ShowTemperature
        {
            get => _showTemperature;
            set => Set(() => ShowTemperature, ref _showTemperature, value);
        }

        /// <summary>
        /// Publishes the ratio to the player on every assignment, including the x10 resets in
        /// InitLocal and OnLoaded, whatever Set did with the value.
        /// </summary>
        public int PlaySpeed
        {
            get => _playSpeed;
            set
            {
                Set(() => PlaySpeed, ref _playSpeed, value);
                _eventAggregator.GetEvent<SetPlaySpeedRatioEvent>().Publish(PlaySpeed);
            }
        }

        public string YSpdTitle
        {
            get => _ySpdTitle;
            set => Set(() => YSpdTitle, ref _ySpdTitle, value);
        }

        /// <summary>
        /// Gauge text: the converted speed with two decimals, the unit text, and the formatted
        /// direction in parentheses, built in OnUpdateTrackPoint.
        /// </summary>
        public string Speed
        {
            get => _speed;
            set => Set(() => Speed, ref _speed, value);
        }

        /// <summary>
        /// The numeric gauge value, rounded to two decimals; ResetSpeedCurveAndGauge sets it back
        /// to 0.
        /// </summary>
        public double GpsSpeed
        {
            get => _gpsSpeed;
            set => Set(() => GpsSpeed, ref _gpsSpeed, value);
        }


        public bool IsLoading
        {
            get => _isLoading;
            set => Set(() => IsLoading, ref _isLoading, value);
        }

        public bool ShowCancel
        {
            get => _showCancel;
            set => Set(() => ShowCancel, ref _showCancel, value);
        }

        public string LoadingTip
        {
            get => _loadingTip;
            set => Set(() => LoadingTip, ref _loadingTip, value);
        }

        public bool IsPlaying
        {
            get => _isPlaying;
            set => Set(() => IsPlaying, ref _isPlaying, value);
        }

        public bool ShowImage
        {
            get => _showImage;
            set => Set(() => ShowImage, ref _showImage, value);
        }

        public string CurrentImageUrl
        {
            get => _currentImageUrl;
            set => Set(() => CurrentImageUrl, ref _currentImageUrl, value);
        }

        /// <summary>
        /// 是否展示健康码
        /// </summary>
        public bool ShowHealthCode
        {
            get { return _showHealthCode; }
            set { SetProperty(ref _showHealthCode, value); }
        }

        public SolidColorBrush HealthCodeColor
        {
            get { return _healthCodeColor; }
            set { SetProperty(ref _healthCodeColor, value); }
        }

        public SolidColorBrush HealthCodeBgColor
        {
            get { return _healthCodeBgColor; }
            set { SetProperty(ref _healthCodeBgColor, value); }
        }

        public SolidColorBrush HealthCodeFgColor
        {
            get { return _healthCodeFgColor; }
            set { SetProperty(ref _healthCodeFgColor, value); }
        }

        public string HealthCode
        {
            get { return _healthCode; }
            set { SetProperty(ref _healthCode, value); }
        }

        public string NuleicAcidPeriod
        {
            get { return _nuleicAcidPeriod; }
            set { SetProperty(ref _nuleicAcidPeriod, value); }
        }

        public string NuleicAcidTime
        {
            get { return _nuleicAcidTime; }
            set { SetProperty(ref _nuleicAcidTime, value); }
        }

        public string NuleicAcidResult
        {
            get { return _nuleicAcidResult; }
            set { SetProperty(ref _nuleicAcidResult, value); }
        }

        public string VaccinationInfo
        {
            get { return _vaccinationInfo; }
            set { SetProperty(ref _vaccinationInfo, value); }
        }

        public string LastVaccinationDate
        {
            get { return _lastVaccinationDate; }
            set { SetProperty(ref _lastVaccinationDate, value); }
        }

        public bool ShowKeyword
        {
            get { return _showKeyword; }
            set { SetProperty(ref _showKeyword, value); }
        }

        /// <summary>
        /// Stop notifications are delivered on the UI thread. Progress reports use the
        /// keep-subscriber-alive overload, so the aggregator holds a strong reference to this view
        /// model until Unsubscribe, and the handler runs on whichever thread the player publishes
        /// from.
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<StopPlayVideoEvent>().Subscribe(OnStopPlayVideo, ThreadOption.UIThread);
            _eventAggregator.GetEvent<ReportVideoPlayProgressEvent>().Subscribe(OnUpdateTrackPoint, true);
        }

        private void Unsubscribe()
        {
            _eventAggregator.GetEvent<StopPlayVideoEvent>().Unsubscribe(OnStopPlayVideo);
            _eventAggregator.GetEvent<ReportVideoPlayProgressEvent>().Unsubscribe(OnUpdateTrackPoint);
        }

        /// <summary>
        /// Handles StopPlayVideoEvent coming from the player and only resets the flags. It does not
        /// publish again, so the parameterless OnStopPlayVideo can publish the same event that this
        /// view model also subscribes to without causing a loop.
        /// </summary>
        private void OnStopPlayVideo(AlarmAttachmentModel model)
        {
            IsPlaying = false;
            _isPaused = false;
        }

        /// <summary>
        /// Three entries: slow, normal and fast, mapped to PlaySpeedRatio x05, x10 and x20.
        /// </summary>
        private void InitDataSource()
        {
            PlaySpeedSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("PlaySpeedSlow"),
                    Value = ((int)PlaySpeedRatio.x05).ToString()
                },

                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("PlaySpeedNormal"),
                    Value = ((int)PlaySpeedRatio.x10).ToString()
                },

                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("PlaySpeedFast"),
                    Value = ((int)PlaySpeedRatio.x20).ToString()
                }
            };
        }

        private void InitSpeedCurve()
        {
            YSpdTitle = GetYAxisTitle();
            TrackValues = new ChartValues<DateModel>();

            // X is the time in seconds since DateTime.MinValue, found as ticks divided by the
            // 10,000,000 ticks in a second. Seconds are used so that a double keeps the value. For
            // example, a RecordTime of 12:30:05 maps to its tick count divided by 10,000,000, and
            // Formatter multiplies it back to a DateTime that prints "12:30:05".
            var mapper = Mappers.Xy<DateModel>()
                .X(dayModel => dayModel.RecordTime.Ticks / (double)TimeSpan.FromSeconds(1).Ticks)
                .Y(dayModel => dayModel.DataValue);

            // The product is cast to long ticks, so any fraction of a tick is dropped before
            // formatting.
            Formatter = value => new DateTime((long)(value * TimeSpan.FromSeconds(1).Ticks)).ToString("HH:mm:ss");
            Series = new SeriesCollection(mapper)
            {
                new LineSeries
                {
                    // The series shares the TrackValues instance, so clearing or adding points
                    // there redraws the line without rebuilding Series.
                    Values = TrackValues,
                    PointGeometry = null,
                    Title = ResourceHelper.FindKey("TabSpeedAnalyseHeader"),
                    LineSmoothness = 0.5
                }
            };
        }

        /// <summary>
        /// Built from the speed-analysis header and the configured speed-unit text, for example
        /// "Header(unit)". It is read once, in InitSpeedCurve.
        /// </summary>
        private string GetYAxisTitle()
        {
            return ResourceHelper.FindKey("TabSpeedAnalyseHeader") + "(" + CommonHelper.GetSpeedUnit(AppHelper.Instance.GetSpeedUnit()) + ")";
        }



        /// <summary>
        /// Called for each progress report with the index of the track point that matches the
        /// current video position. It updates the gauge and moves the map marker.
        /// </summary>
        private void OnUpdateTrackPoint(int index)
        {
            // An index past the last decoded point is ignored. This includes every index when no
            // track was decoded.
            if (index > _vehicleTrackDatas.Count - 1)
            {
                return;
            }

            var point = _vehicleTrackDatas[index];
            // GpsDirection is cast to uint for formatting as text and to int for the map angle
            // further down.
            var gpsDirection = CommonHelper.FormatGpsDirection((uint)point.GpsDirection);
            var speedUnit = AppHelper.Instance.GetSpeedUnit();
            var speedUnitStr = CommonHelper.GetSpeedUnit(speedUnit);
            // The raw speed is divided by 10.0 before unit conversion, so a stored 365 becomes
            // 36.5 in the base unit and is then converted to the configured unit.
            var gpsSpeed = CommonHelper.ConvertBySpeedUnit(point.GpsSpeed / 10.0, speedUnit);
            GpsSpeed = Math.Round(gpsSpeed, 2);
            // The text uses the unrounded value with f2 formatting, while GpsSpeed holds
            // Math.Round to two places, so both show the same two decimals.
            Speed = $"{gpsSpeed:f2}{speedUnitStr}({gpsDirection})";
            // This changes the point stored in _vehicleTrackDatas itself. Location and the speed
            // text therefore stay on it for the JSON conversion here and for any later DrawTrack.
            point.Location = CommonHelper.GetDefaultLocation(point.Latitude, point.Longitude);
            point.SpdWithDirectionAndUnit = Speed;
            var data = AlarmTrackDataDto.ConvertToJson(point);

            // The marker is drawn with the alarm-analysis status when the point carries an alarm
            // type, and with the offline status when AlarmType is empty.
            var lineData = new TrackModel
            {
                VehicleDesc = data.VehicleStatus,
                VehicleNo = point.DevName,
                Latitude = data.Latitude,
                Longitude = data.Longitude,
                VehiDirection = CommonHelper.GetVehicleDirection((int)point.GpsDirection),
                Angle = (int)point.GpsDirection,
                VehicleStatus = String.IsNullOrEmpty(point.AlarmType) ? (int)VehicleWorkStatus.Offline : (int)VehicleWorkStatus.AlarmAnaylyse,
                GpsTime = point.GpsTime
            };

            _eventAggregator.GetEvent<UpdateAlarmTrackPointEvent>().Publish(lineData);
        }

        /// <summary>
        /// Converts every decoded point and sends the whole route to the map in one event. With no
        /// points nothing is published. A conversion error is logged and the route is not drawn.
        /// </summary>
        private void DrawTrack()
        {
            try
            {
                var vehicleLine = new List<AlarmTrackData>();
                for (var i = 0; i < _vehicleTrackDatas.Count; i++)
                {
                    var line = AlarmTrackDataDto.ConvertToJson(_vehicleTrackDatas[i]);
                    vehicleLine.Add(line);
                }

                if (vehicleLine.Any()) _eventAggregator.GetEvent<DrawAlarmTrackEvent>().Publish(vehicleLine);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"draw track failed,error message:{ex.Message},stack trace:{ex.StackTrace}");
            }
        }

        /// <summary>
        /// The collections are created only here. OnLoaded clears them instead of replacing them,
        /// so list bindings stay attached across alarms.
        /// </summary>
        private void InitLocal()
        {
            ShowCancel = true;
            PlaySpeed = (int)PlaySpeedRatio.x10;
            LoadingTip = ResourceHelper.FindKey("IsDownloadingFile");
            CurrentData = new AnalyseAlarmModel();
            CurrentVideo = new AlarmAttachmentModel();
            AlarmImageList = new ObservableCollection<AlarmAttachmentModel>();
            AlarmVideoList = new ObservableCollection<AlarmAttachmentModel>();
            AlarmAudioList = new ObservableCollection<AlarmAttachmentModel>();
            AlarmTextList = new ObservableCollection<AlarmAttachmentModel>();
            AlarmAttachs = new ObservableCollection<AlarmAttachmentModel>();
        }

        private void InitCommand()
        {
            PlayVideoCommand = new DelegateCommand<AlarmAttachmentModel>(OnPlayVideo);
            PausePlayVideoCommand = new DelegateCommand(OnPausePlayVideo);
            StopPlayVideoCommand = new DelegateCommand(OnStopPlayVideo);
            CancelDownloadCommand = new DelegateCommand(OnCancelDownload);
            ReplayVideoCommand = new DelegateCommand(OnReplayVideo);
            ShowAttachmentCommand = new DelegateCommand<AlarmAttachmentModel>(OnShowAttachment);
            ShowFileCommand = new DelegateCommand(OnShowFile);
            UpLoadCommand = new DelegateCommand(UploadVideo);
            PreviewMouseRightButtonDownCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseRightButtonDown);
        }

        /// <summary>
        /// A right-click on an attachment thumbnail makes it the only selected item, so OnShowFile
        /// then opens that file's folder. The sender is found from the Image element's DataContext.
        /// Items that share the clicked item's AttachmentUrl keep their current selection.
        /// </summary>
        private void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (e.OriginalSource is System.Windows.Controls.Image img && img.DataContext is AlarmAttachmentModel model)
            {
                AlarmAttachs.Where(a => a.AttachmentUrl != model.AttachmentUrl).ToList().ForEach(d => d.IsSelected = false);
                model.IsSelected = true;
            }
        }

        /// <summary>
        /// Uses the first selected attachment that has a path. Explorer is opened only if that file
        /// still exists on disk. The directory is wrapped in quotes so that paths with spaces reach
        /// explorer.exe as one argument.
        /// </summary>
        private void OnShowFile()
        {
            var file = AlarmAttachs.FirstOrDefault(a => !string.IsNullOrEmpty(a.AttachmentUrl) && a.IsSelected);
            if (file != null && File.Exists(file.AttachmentUrl))
            {
                Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(file.AttachmentUrl) + "\"");
            }
        }

        /// <summary>
        /// An address, a latitude and a video URL are all required; if any is empty, a tip is shown
        /// and nothing is sent. SelectArea always has a value from the constructor, and the final
        /// true is passed as is to UpdateIllegalReport.UploadVideo.
        /// </summary>
        private void UploadVideo()
        {
            if (string.IsNullOrEmpty(Address) || string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(VideoUrl))
            {
                ShowTip(ResourceHelper.FindKey("EvidenceAnalyseIncompleteUploadInformation"));
                return;
            }

            UpdateIR.UploadVideo(Address, IllegalTime, PhoteTime, latitude, longitude, VideoUrl, SelectArea.Code,
                SrcData.DevId, true);
        }
        /// <summary>
        /// Entry point for each alarm shown. It resets flags, text and lists, fills the panels that
        /// depend on SrcData's type, asks for an address lookup, and starts the attachment download
        /// without waiting for it. Later sections can override visibility set by earlier ones: the
        /// identity and blacklist blocks collapse the map and report panels after the
        /// illegal-report block has run.
        /// </summary>
        public override void OnLoaded()
        {
            IsDriver = true;
            Title = $"{SrcData.DevName}_{CurrentData.AlarmType}{ResourceHelper.FindKey("EvidenceAnalyse")}";
            IsBusy = true;
            IsLoading = false;
            ShowCancel = true;
            PlaySpeed = (int)PlaySpeedRatio.x10;
            LoadingTip = ResourceHelper.FindKey("IsDownloadingFile");
            CurrentData.MemberClone(new AnalyseAlarmModel());
            CurrentVideo.MemberClone(new AlarmAttachmentModel());
            ShowDriverMatchFailed = false;
            ShowDriverMatchSuc = false;
            ShowImage = false;
            ShowKeyword = false;
            ShowHealthCode = false;
            ShowOverspeed = false;
            ShowSimilarThreshold = false;
            ShowTemperature = false;
            PicUrl = string.Empty;
            PlatformPhotoUrl = string.Empty;

            AlarmAudioList?.Clear();
            AlarmTextList?.Clear();
            AlarmVideoList.Clear();
            AlarmImageList?.Clear();
            AlarmAttachs.Clear();
            // The health-code panel is shown only for environmental-detection alarms whose
            // sub-type is the nucleic one, and the fields below are filled only in that case.
            ShowHealthCode = SrcData.MainType == (byte)AlarmInfoMainType.EnvironmentalDetection && SrcData.SrcAlarmType == (byte)EnvAlarmType.Nucleic;
            ShowKeyword = SrcData.MainType == (byte)AlarmInfoMainType.KeywordAlarm;
            if (ShowHealthCode)
            {
                // 处理健康码相关逻辑
                HealthCode = SrcData.HealthCodeColor;
                NuleicAcidResult = SrcData.NuleicAcidResult;
                NuleicAcidTime = SrcData.NuleicAcidTime;
                VaccinationInfo = SrcData.VaccinationStatus;
                LastVaccinationDate = SrcData.LastVaccinationDate;
                // Item1 is the period label and Item2 its brush. The brush goes to
                // HealthCodeColor, while GetHealthCodeColor supplies the separate background and
                // foreground brushes.
                var periodColor = GetNuleicAcidForegroundColor(SrcData.NuleicAcidHour);
                NuleicAcidPeriod = periodColor.Item1;
                HealthCodeColor = periodColor.Item2;
                var healthCodeColor = GetHealthCodeColor(SrcData.HealthCode);
                HealthCodeBgColor = healthCodeColor.Item1;
                HealthCodeFgColor = healthCodeColor.Item2;
            }
            // The address lookup runs only for coordinates that CommonHelper accepts as valid.
            // GeoDecodeFixGps adjusts the local lng and lat copies by ref, and SrcData keeps its
            // original values.
            if (CommonHelper.IsValidPosition(SrcData.Lng, SrcData.Lat))
            {
                var lat = SrcData.Lat;
                var lng = SrcData.Lng;
                CommonHelper.GeoDecodeFixGps(lng, lat, ref lng, ref lat);
                // The coordinates are formatted with the invariant culture, so the decimal
                // separator is "." whatever the user's locale. CurrentData is passed as the object
                // that receives the result, keyed by the alarm id.
                PositionManager.Instance.AddInstantRequest(new PositionParam
                {
                    Id = (long)SrcData.AlarmId,
                    DevId = SrcData.DevId,
                    Latitude = lat.ToString(CultureInfo.InvariantCulture),
                    Longitude = lng.ToString(CultureInfo.InvariantCulture),
                }, CurrentData);
            }




            // The download and extraction run on a pool thread, so OnLoaded returns before any
            // attachment exists. The lists are filled later through the dispatcher, and
            // ClarifyAttachmentFile sets VideoUrl once a video file has been extracted.
            Task.Factory.StartNew(() =>
            {
                DownloadAlarmAttachments(SrcData);
            });

            // The automatic illegal-report layout is used only when the app setting is exactly
            // "1".
            bool autoUpdateIllegalReport = _appSettingService.GetAppSettingByKey("AutoUpdateIllegalReport") == "1";
            // For AlermType 201 with the setting on, the map is hidden and the report panel is
            // shown. The report times are both taken from the alarm time.
            if (AlermType == 201 && autoUpdateIllegalReport)
            {
                MapVisibility = Visibility.Hidden;
                IllegalReportingVisibility = Visibility.Visible;
                IllegalTime = SrcData.AlarmTime;
                PhoteTime = SrcData.AlarmTime;
                // Lat_lng is read as "latitude,longitude". For example, "30.1,120.2" gives
                // latitude "30.1" and longitude "120.2", and Location keeps the whole string.
                if (SrcData.Lat_lng.Contains(","))
                {
                    Location = SrcData.Lat_lng;
                    latitude = SrcData.Lat_lng.Split(',')[0];
                    longitude = SrcData.Lat_lng.Split(',')[1];
                    if (String.IsNullOrEmpty(Address))
                    {
                        // The reverse lookup runs only when Address is still empty. The first area
                        // whose Name appears anywhere in the address becomes SelectArea; if none
                        // matches, the earlier selection is kept.
                        Address = PositionToAddressHelper.GetAddress(latitude.ToDouble(), longitude.ToDouble());
                        foreach (var Area in UpdateIR.AreaList)
                        {
                            if (Address.Contains(Area.Name))
                            {
                                SelectArea = Area;
                                break;
                            }
                        }
                    }
                }
                if (AlarmVideoList.Count > 0 && !string.IsNullOrEmpty(SrcData.AttachmentUrl))
                {
                    // Keeps SrcData.AttachmentUrl up to but not including its last "/", then
                    // appends the first video's AttachmentName directly. For example, "a/b/c.zip"
                    // becomes "a/b" followed by the name.
                    VideoUrl = SrcData.AttachmentUrl.Substring(0, SrcData.AttachmentUrl.LastIndexOf("/")) +
                                     AlarmVideoList[0].AttachmentName;
                }
            }
            else
            {
                MapVisibility = Visibility.Visible;
                IllegalReportingVisibility = Visibility.Hidden;
            }

            // Only the Matched and NotMatched identity sub-types get the comparison panel. Either
            // one collapses the map and the report panel before the ExtraInfo blob is decoded.
            if (SrcData.MainType == (byte)AlarmInfoMainType.Identity)
            {
                if (SrcData.SrcAlarmType == (byte)IdentityInfoSubType.NotMatched ||
                    SrcData.SrcAlarmType == (byte)IdentityInfoSubType.Matched)
                {
                    if (SrcData.SrcAlarmType == (byte)IdentityInfoSubType.Matched)
                    {
                        ShowDriverMatchFailed = false;
                        ShowDriverMatchSuc = true;
                    }
                    else
                    {
                        ShowDriverMatchFailed = true;
                        ShowDriverMatchSuc = false;
                    }

                    MapVisibility = Visibility.Collapsed;
                    IllegalReportingVisibility = Visibility.Collapsed;

                    LoadDriverIdentityInfo(SrcData.ExtraInfo);
                }
            }
            // Blacklist matches always show the success state. They decode the same blob in
            // blacklist mode, which changes the similarity scale and uses passenger data.
            if (SrcData.MainType == (byte)AlarmInfoMainType.BlackListMatching)
            {
                ShowDriverMatchFailed = false;
                ShowDriverMatchSuc = true;

                MapVisibility = Visibility.Collapsed;
                IllegalReportingVisibility = Visibility.Collapsed;

                LoadDriverIdentityInfoByBlack(SrcData.ExtraInfo, true);
            }
        }
        /// <summary>
        /// Decodes the Base64 ExtraInfo blob for driver identity alarms. The layout is 20 ASCII
        /// bytes of certificate, a 1-byte face-id length, the face-id bytes, a 1-byte compare
        /// result, a 2-byte big-endian similarity and a 1-byte compare type. There is no try/catch
        /// here, so invalid Base64, or a blob that ends before these fields, throws back into
        /// OnLoaded.
        /// </summary>
        private void LoadDriverIdentityInfo(string extraInfo)
        {

            IsDriver = true;
            if (string.IsNullOrEmpty(extraInfo))
            {
                return;
            }

            using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(extraInfo)))
            {
                using (BinaryReader reader = new BinaryReader(ms))
                {
                    string certificate = reader.ReadBytes(20).BytesToString(Encoding.ASCII);
                    // A length of 0 means no face id follows, and the next byte is read as the
                    // compare result.
                    int faceIdLen = reader.ReadByte();
                    string faceId = string.Empty;
                    if (faceIdLen > 0)
                    {
                        faceId = reader.ReadBytes(faceIdLen).BytesToString(Encoding.ASCII);
                        //更新对比界面头像....
                        var driver = DriverManager.Instance.GetDriverByFaceId(faceId);
                        // The certificate from the blob is preferred. When it is empty, the
                        // certificate of the locally known driver with this face id is used, or
                        // null if no such driver exists.
                        certificate = !string.IsNullOrEmpty(certificate) ? certificate : driver?.certificate;
                        // The platform query runs on a pool thread. Its results reach the view
                        // through the dispatcher inside GetDriverInfo.
                        Task.Factory.StartNew(() => { GetDriverInfo(faceId: faceId, certificate: certificate); });
                    }

                    // With no face id there is no driver to show, so the driver fields from any
                    // earlier alarm are blanked.
                    if (string.IsNullOrEmpty(faceId))
                    {
                        CurrentData.DriverName = String.Empty;
                        CurrentData.Qualification = String.Empty;
                        CurrentData.IdentityId = String.Empty;
                        CurrentData.Tel = String.Empty;
                    }

                    int compareResult = reader.ReadByte();
                    // BinaryReader reads little-endian, and NetworkToHostOrder reorders the value
                    // as big-endian on a little-endian host. For example, bytes 0x1F 0x40 give
                    // 8000, which is shown as "(80.00%)" with SimilarValue 80.
                    int similarity = IPAddress.NetworkToHostOrder(reader.ReadInt16());
                    int compareType = reader.ReadByte();
                    CommonHelper.Info(
                        $"face info,face id:{faceId},certificate:{certificate},similarity:{similarity * 0.01}");
                    // The decoded values are applied on the UI thread because this method can be
                    // reached while other work is in progress. CompareResult is assigned twice
                    // below, and the later PeripheralAlarmHelper text is what remains.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        CurrentData.Qualification = certificate;
                        CompareResult = compareResult == 1
                            ? ResourceHelper.FindKey("DriverIdentity_MatchingSuccess")
                            : ResourceHelper.FindKey("DriverIdentity_MatchingFailure");
                        SimilarThreshold =
                            $"{ResourceHelper.FindKey("DriverIdentity_similarDegreeThreshold")}({similarity / 100.0:f2}%)";
                        SimilarValue = similarity * 0.01;
                        CompareType = VehicleStatusHelper.GetHeiBiaoSimilarTypeDesc(compareType);
                        CompareResult = PeripheralAlarmHelper.GetDriverIdentityAlarmTypeDesc(compareResult);
                        FaceId = faceId;
                        MapVisibility = Visibility.Collapsed;
                        IllegalReportingVisibility = Visibility.Collapsed;

                    });
                }
            }
        }


        /// <summary>
        /// Uses the same blob layout as LoadDriverIdentityInfo. With isBlack set, it treats the
        /// face as a passenger on the blacklist, scales the similarity and forces the success text.
        /// Any decoding error is caught and logged.
        /// </summary>
        private void LoadDriverIdentityInfoByBlack(string extraInfo, bool isBlack = false)
        {
            try
            {
                // Set before the empty check, so even a blacklist alarm with no blob makes
                // GetAlarmAttachments use the first attachment as PicUrl.
                IsDriver = !isBlack;
                if (string.IsNullOrEmpty(extraInfo))
                {
                    return;
                }

                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(extraInfo)))
                {
                    using (BinaryReader reader = new BinaryReader(ms))
                    {
                        string certificate = reader.ReadBytes(20).BytesToString(Encoding.ASCII);
                        int faceIdLen = reader.ReadByte();
                        string faceId = string.Empty;
                        if (faceIdLen > 0)
                        {
                            faceId = reader.ReadBytes(faceIdLen).BytesToString(Encoding.ASCII);

                            //更新对比界面头像....
                            var driver = DriverManager.Instance.GetDriverByFaceId(faceId);
                            certificate = !string.IsNullOrEmpty(certificate) ? certificate : driver?.certificate;
                            Task.Factory.StartNew(() => { GetDriverInfo(faceId, certificate, isBlack); });
                        }

                        if (string.IsNullOrEmpty(faceId))
                        {
                            CurrentData.DriverName = string.Empty;
                            CurrentData.Qualification = string.Empty;
                            CurrentData.IdentityId = string.Empty;
                            CurrentData.Tel = string.Empty;
                        }

                        int compareResult = reader.ReadByte();
                        int similarity = IPAddress.NetworkToHostOrder(reader.ReadInt16());
                        if (isBlack)
                        {
                            // In blacklist mode the raw value is treated as whole percent. For
                            // example, a raw 80 becomes 8000, which is then shown as 80.00% and as
                            // a SimilarValue of 80. The largest Int16, 32767, times 100 still fits
                            // in an int.
                            similarity *= 100;
                            // The passenger name and face id come from local data right away.
                            // GetDriverInfo may overwrite them when the platform replies.
                            var passenger = Driver_PassengerHelper.GetPassengerByFaceId(faceId);
                            CurrentData.PassengerName = passenger?.Name;
                            CurrentData.FaceId = faceId;
                        }
                        int compareType = reader.ReadByte();

                        CommonHelper.Info(
                            $"face info,face id:{faceId},certificate:{certificate},similarity:{similarity * 0.01}");
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            CurrentData.Qualification = certificate;
                            // Compare results 1 and 5 both count as a match here, while
                            // LoadDriverIdentityInfo accepts only 1.
                            CompareResult = compareResult == 1 || compareResult == 5
                                ? ResourceHelper.FindKey("DriverIdentity_MatchingSuccess")
                                : ResourceHelper.FindKey("DriverIdentity_MatchingFailure");
                            SimilarThreshold =
                                $"{ResourceHelper.FindKey("DriverIdentity_similarDegreeThreshold")}({similarity / 100.0:f2}%)";
                            SimilarValue = similarity * 0.01;
                            CompareType = VehicleStatusHelper.GetHeiBiaoSimilarTypeDesc(compareType);
                            // This replaces the description set on the line before. For blacklist
                            // alarms it is cleared to empty just below.
                            CompareType = PeripheralAlarmHelper.GetDriverIdentityAlarmTypeDesc(compareResult);
                            if (isBlack)
                            {
                                CompareType = string.Empty;
                                CompareResult = ResourceHelper.FindKey("DriverIdentity_MatchingSuccess");
                            }

                            FaceId = faceId;
                            if (isBlack)
                            {
                                ShowDriverMatchSuc = true;
                                ShowDriverMatchFailed = false;
                            }

                            MapVisibility = Visibility.Collapsed;
                            IllegalReportingVisibility = Visibility.Collapsed;
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"LoadDriverIdentityInfo : {ex.Message}");
            }
        }

        /// <summary>
        /// Asks the platform for one driver-library record matching the face id and certificate.
        /// pictureAttr is 1 for blacklist lookups. The reply is handled on the UI thread, and the
        /// failure callback only logs.
        /// </summary>
        private void GetDriverInfo(string faceId, string certificate, bool isBlackListMatching = false)
        {
            try
            {
                var request = new QueryDriverInfoLibraryModel
                {
                    Cmd = "queryDriverInfoLibraryFromPlatform",
                    Certificate = certificate,
                    FaceId = faceId.ToSingleQuota(),
                    Page = 1,
                    Count = 1,
                    pictureAttr = isBlackListMatching ? 1 : 0,
                    Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()) // 获取唯一命令key，防止重复请求
                };
                _webNetService.WebSocketRequest(request, p =>
                {
                    CommonHelper.Info(p);
                    // The whole reply is logged, then deserialized. The view is updated only
                    // inside the dispatcher call below.
                    var driverInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(p);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // For blacklist replies every returned item is applied in turn, so the
                        // last item decides the photo, name and face id. The photo uses the HTTP
                        // URL unless it is an empty string, in which case the FTP URL is used.
                        if (isBlackListMatching && driverInfo.Data != null)
                        {
                            foreach (DriverInfoLibraryItem item in driverInfo.Data)
                            {
                                PlatformPhotoUrl = item.FaceHttpUrl == "" ? item.FaceFtpUrl : item.FaceHttpUrl;
                                CurrentData.PassengerName = item?.Name;
                                CurrentData.FaceId = item.faceId;//获取人脸id
                            }
                        }
                        else
                        {
                            // For driver alarms only the first record is used. If none comes back,
                            // a tip names the face id and the fields keep their earlier values.
                            var driver = driverInfo?.Data?.FirstOrDefault();
                            if (driver == null)
                            {
                                ShowTip($"feceId:{faceId} {ResourceHelper.FindKey("AlarmNotExist")}");
                                return;
                            }

                            CurrentData.DriverName = driver?.Name;
                            PlatformPhotoUrl = driver?.FaceHttpUrl;
                            CurrentData.Tel = driver?.Tel;
                            CurrentData.IdentityId = driver?.DrLicenseNum;
                            CurrentData.Company = driver?.CompanyName;
                            CurrentData.PassengerName = driver?.Name;
                            CurrentData.FaceId = driver.faceId;//获取人脸id
                        }
                    });
                }, () => { CommonHelper.Info("get driver info failed,certificate:" + certificate + ",faceId:" + faceId); }, 30000);
            }
            catch (Exception ex)
            {
                CommonHelper.Info($"GetDriverInfo Exception,certificate:{certificate},faceId:{faceId} exception:{ex.Message}");
            }
        }

        /// <summary>
        /// Groups the test age in hours into a label and a colour. For example, 0 to 24 gives "24"
        /// with DodgerBlue, 30 gives "48" with Purple, 72 gives "72" with Green, and 100 keeps
        /// "100" with Green.
        /// </summary>
        private Tuple<string, SolidColorBrush> GetNuleicAcidForegroundColor(uint nuleicAcidPeriod)
        {
            SolidColorBrush healthCodeColor = Brushes.DimGray;
            string hourStr = nuleicAcidPeriod.ToString();
            if (nuleicAcidPeriod <= 24)
            {
                hourStr = "24";
                healthCodeColor = Brushes.DodgerBlue;
            }
            else if (nuleicAcidPeriod <= 48)
            {
                hourStr = "48";
                healthCodeColor = Brushes.Purple;
            }
            else if (nuleicAcidPeriod <= 72)
            {
                hourStr = "72";
                healthCodeColor = Brushes.Green;
            }
            else
            {
                healthCodeColor = Brushes.Green;
            }

            return Tuple.Create(hourStr, healthCodeColor);
        }


        /// <summary>
        /// Codes other than 1, 2 and 3 keep the White background with Black text.
        /// </summary>
        private Tuple<SolidColorBrush, SolidColorBrush> GetHealthCodeColor(int healthCode)
        {
            SolidColorBrush healthCodeBgColor = Brushes.White;
            SolidColorBrush healthCodeColor = Brushes.Black;
            // green-1, yellow-2, red-3
            if (healthCode == 1)
            {
                healthCodeBgColor = Brushes.PaleGreen;
                healthCodeColor = Brushes.Green;
            }
            else if (healthCode == 2)
            {
                healthCodeBgColor = Brushes.Yellow;
                healthCodeColor = Brushes.DarkOrange;
            }
            else if (healthCode == 3)
            {
                healthCodeBgColor = new SolidColorBrush(Color.FromArgb(255, 145, 8, 8)); // brown
                healthCodeColor = Brushes.Red;
            }

            return Tuple.Create(healthCodeBgColor, healthCodeColor);
        }

        /// <summary>
        /// Runs on the UI thread after extraction. Files whose names split into exactly five parts
        /// on '_' are parsed as segments: prefix, channel, alarm info, id and alarm id, and are
        /// then sorted by ClarifyAttachmentFile. Any other file becomes a video if it ends in .avi
        /// or .mp4, an image if IsImage accepts it, and is ignored otherwise.
        /// </summary>
        private void GetAlarmAttachments(string dir)
        {
            Directory.GetFiles(dir).ToList().ForEach(file =>
            {
                string fileName = Path.GetFileNameWithoutExtension(file);
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                // For example, "02_65_6501_3_99" splits into five items: prefix "02", channel
                // "65", alarm info "6501", id "3" and alarm id "99".
                string[] items = fileName.Split('_');
                if (items.Length == 5)
                {
                    var attach = new AlarmAttachmentModel();
                    attach.ChannelType = GetChannelTypeDesc(items[1]);
                    attach.MonitorAreaDesc = GetChannelMonitorAreaDesc(items[1]);
                    attach.AlarmType = GetAlarmTypeDesc(items[1], items[2]);
                    attach.Id = items[3];
                    attach.AlarmId = items[4];
                    attach.AttachmentUrl = file;
                    ClarifyAttachmentFile(fileName, attach, file);
                    return;
                }

                // The extension is lowercased so that ".MP4" and ".JPG" match the lowercase
                // checks.
                string extension = Path.GetExtension(file)?.ToLower();
                AlarmAttachmentModel attachmentModel = new AlarmAttachmentModel();
                attachmentModel.AlarmType = CurrentData.AlarmType; // 直接使用报警消息的类型信息
                attachmentModel.AttachmentUrl = file;
                if (extension == ".avi" || extension == ".mp4")
                {
                    attachmentModel.AttachmentType = (int)AttachmentType.Video;
                    attachmentModel.VideoFrameImage =
                        "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Video/videodefaultframe.png";
                    AlarmVideoList.Add(attachmentModel);
                }
                else if (IsImage(extension))
                {
                    AlarmImageList.Add(attachmentModel);
                }
            });
            // Attachments are combined in the order video, audio, image. Files from the text list
            // and B1 files never appear in AlarmAttachs.
            AlarmAttachs.AddRange(AlarmVideoList);
            AlarmAttachs.AddRange(AlarmAudioList);
            AlarmAttachs.AddRange(AlarmImageList);
            // For blacklist alarms, where IsDriver is false, the captured picture is taken to be
            // AlarmAttachs[0]; that item is a video whenever any video exists.
            if (AlarmAttachs.Count > 0 && !IsDriver && !string.IsNullOrEmpty(AlarmAttachs[0].AttachmentUrl))
            {
                PicUrl = AlarmAttachs[0].AttachmentUrl;
            }
        }

        /// <summary>
        /// Sorts a five-part attachment by its name prefix: 00 image, 01 audio, 02 or 05 video, 03
        /// or 2A text, and B1 XML extra info. Any other prefix is dropped. The prefix test is
        /// case-sensitive, so "2a_" is not matched. Errors are logged and the file is skipped.
        /// </summary>
        private void ClarifyAttachmentFile(string fileName, AlarmAttachmentModel data, string file)
        {
            try
            {
                if (fileName.StartsWith("00_"))
                {
                    data.AttachmentType = (int)AttachmentType.Image;
                    AlarmImageList.Add(data);
                    if (SrcData.MainType == (byte)AlarmInfoMainType.Identity)
                    {
                        // For example, "x.jpg" gives the format "jpg". The image is used as the
                        // captured picture only for identity alarms.
                        PicFormat = Path.GetExtension(file).TrimStart('.');
                        PicUrl = file;
                    }
                }
                else if (fileName.StartsWith("01_"))
                {
                    data.AttachmentType = (int)AttachmentType.Audio;
                    data.VideoFrameImage =
                        "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Video/wav.png";
                    AlarmAudioList.Add(data);
                }
                else if (fileName.StartsWith("02_") || fileName.StartsWith("05_"))
                {
                    data.AttachmentType = (int)AttachmentType.Video;
                    AlarmVideoList.Add(data);
                    data.VideoFrameImage =
                        "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Video/videodefaultframe.png";
                    // Builds the upload URL from SrcData.AttachmentUrl without its last segment,
                    // then "/" and the local file name. For example, "a/b/c.zip" with file "v.mp4"
                    // gives "a/b/v.mp4". This happens only once the file exists locally.
                    if (File.Exists(data.AttachmentUrl) && !string.IsNullOrEmpty(SrcData.AttachmentUrl))
                    {
                        VideoUrl = SrcData.AttachmentUrl.Substring(0, SrcData.AttachmentUrl.LastIndexOf("/")) +
                               "/" + Path.GetFileName(data.AttachmentUrl);
                    }
                }
                else if (fileName.StartsWith("03_"))
                {
                    // Track files with .bin or .vdr endings are looked up later in this list by
                    // GetAlarmTrackData.
                    AlarmTextList.Add(data);
                }
                else if (fileName.StartsWith("B1_"))
                {
                    // The XML is decoded at once into the overspeed and driver-match panels. The
                    // file is not added to any list.
                    GetExtraInfo(file);
                }
                else if (fileName.StartsWith("2A_"))
                {
                    AlarmTextList.Add(data);
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"ClarifyAttachmentFile : {ex.Message}");
            }
        }

        /// <summary>
        /// The caller passes a lowercased extension with its leading dot.
        /// </summary>
        private bool IsImage(string extension)
        {
            return extension == ".jpeg" ||
                   extension == ".jpg" ||
                   extension == ".png" ||
                   extension == ".bmp";
        }

        /// <summary>
        /// The channel segment is compared with the enum byte formatted as two lowercase hex
        /// digits, so a byte of 10 has to appear as "0a". Two enum values share the ADAS text.
        /// </summary>
        private string GetChannelTypeDesc(string channel)
        {
            string key = string.Empty;
            if (channel == ((byte)ChannelType.FormerAdas).ToString("x2") ||
                channel == ((byte)ChannelType.Adas).ToString("x2"))
            {
                key = "ChannelTypeAdasVideo";
            }
            else if (channel == ((byte)ChannelType.Dsm).ToString("x2"))
            {
                key = "ChannelTypeDsmVideo";
            }

            return ResourceHelper.FindKey(key);
        }

        private string GetChannelMonitorAreaDesc(string channel)
        {
            string key = string.Empty;
            // The raw segment is matched as an exact string, so "01" does not match "1". An
            // unmatched channel leaves the key empty.
            switch (channel)
            {
                case "1":
                case "33":
                    key = "MonitorAreaDriver";
                    break;
                case "2":
                    key = "MonitorAreaVehicleHead";
                    break;
                case "3":
                    key = "MonitorAreaFrontDoor";
                    break;
                case "4":
                case "36":
                    key = "MonitorAreaFrontBody";
                    break;
                case "5":
                case "37":
                    key = "MonitorAreaBackBody";
                    break;
                case "6":
                    key = "MonitorAreaBackDoor";
                    break;
                case "7":
                    key = "MonitorAreaLuggage";
                    break;
                case "8":
                    key = "MonitorAreaLeft";
                    break;
                case "9":
                    key = "MonitorAreaRight";
                    break;
                case "10":
                    key = "MonitorAreaTail";
                    break;
                case "11":
                    key = "MonitorAreaMiddleBody";
                    break;
                case "12":
                    key = "MonitorAreaMiddleDoor";
                    break;
                case "13":
                    key = "MonitorAreaDriverSeatDoor";
                    break;
            }
            return ResourceHelper.FindKey(key);
        }

        private string GetAlarmTypeDesc(string channelType, string alarmInfo)
        {
            // The alarm-info segment starts with the channel text, which is removed. For example,
            // channel "65" and info "6501" leave "01".
            alarmInfo = alarmInfo.Remove(0, channelType.Length);
            // Both parts are parsed as hex: "01" gives alarm type 1 and "65" gives content type
            // 101. The content type then picks the helper below. Text that is not hex throws, and
            // the exception reaches the caller.
            int alarmType = Convert.ToInt32(alarmInfo, 16);
            int contentType = Convert.ToInt32(channelType, 16);
            if (contentType == (byte)JT808AdditionalInfoId.ADAS)
            {
                return PeripheralAlarmHelper.GetAdasAlarmTypeDesc(alarmType);
            }
            else if (contentType == (byte)JT808AdditionalInfoId.DSM)
            {
                return PeripheralAlarmHelper.GetDsmAlarmTypeDesc(alarmType);
            }
            else if (contentType == 200)
            {
                // The literal content type 200 returns fixed face-recognition text rather than a
                // per-alarm description.
                return ResourceHelper.FindKey("MainTypeFaceRecognition");
            }
            else if (contentType == (byte)JT808AdditionalInfoId.BSD)
            {
                return PeripheralAlarmHelper.GetBsdAlarmTypeDesc(alarmType);
            }
            else if (contentType == (byte)AlarmInfoMainType.GPSException)
            {
                return PeripheralAlarmHelper.GetGnssAlarmTypeDesc(alarmType);
            }
            else if (contentType == (byte)JT808AdditionalInfoId.TIREPRESS)
            {
                return PeripheralAlarmHelper.GetMonitorAlarmTypeDesc(alarmType);
            }
            else if (contentType == (byte)MainType.EMERGENCY_ALARM)
            {
                return PeripheralAlarmHelper.GetJt808AlarmTypeDesc(alarmType);
            }
            else if (contentType == (byte)AlarmInfoMainType.Emergency_Check_In)
            {
                return PeripheralAlarmHelper.GetFiercelyDriveAlarmTypeDesc(alarmType);
            }
            else if (contentType == (byte)AlarmInfoMainType.KeywordAlarm)
            {
                return KeywordLibManager.Instance.GetAlarmName(alarmType);
            }

            return string.Empty;
        }

        /// <summary>
        /// Parses the B1 XML attachment. A file that fails to load is logged and ignored. Every
        /// maintype node at any depth whose id attribute equals ALARM_FIND is passed to
        /// DecodeVehicleExtraInfo.
        /// </summary>
        private void GetExtraInfo(string fileName)
        {
            var file = new XmlDocument();
            try
            {
                file.Load(fileName);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug($"load xml failed,error message: {ex.Message},stack trace:{ex.StackTrace}");
                return;
            }


            var mainTypeNodes = file.SelectNodes("//maintype");
            if (mainTypeNodes == null) return;
            foreach (XmlNode node in mainTypeNodes)
            {
                if (node.Attributes == null)
                {
                    continue;
                }

                try
                {
                    int mainType;
                    // A maintype with no id attribute throws at .Value. The catch below logs it
                    // and moves on to the next node.
                    if (Int32.TryParse(node.Attributes["id"].Value.ToString(), out mainType) &&
                        mainType == (byte)MainType.ALARM_FIND)
                    {
                        DecodeVehicleExtraInfo(node);
                    }
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug($"decode xml extrainfo failed,error message: {ex.Message},stack trace:{ex.StackTrace}");
                }
            }
        }

        private void DecodeVehicleExtraInfo(XmlNode mainTypeNode)
        {
            // Only direct subtype children are examined. Overspeed, driver-matched and
            // driver-not-matched sub-types are decoded; any other sub-type is ignored.
            var subNodes = mainTypeNode.SelectNodes("subtype");
            if (subNodes == null) return;
            foreach (XmlNode node in subNodes)
            {
                if (node.Attributes == null)
                {
                    continue;
                }

                try
                {
                    int subType;
                    if (Int32.TryParse(node.Attributes["id"].Value.ToString(), out subType))
                    {
                        if (subType == (int)VehicleAlarmSubType.VehiOverSpeed)
                        {
                            DecodeVehiOverspeedExtraInfo(node);
                        }
                        else if (subType == (int)VehicleAlarmSubType.VehiDriverMatched)
                        {
                            DecodeVehiDriverMatchedExtraInfo(node);
                        }
                        else if (subType == (int)VehicleAlarmSubType.VehiDriverNotMatched)
                        {
                            DecodeVehiDriverNotMatchedExtraInfo(node);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug(
                        $"DecodeVehicleExtraInfo failed,error message:{ex.Message}");
                }
            }
        }

        private void DecodeVehiOverspeedExtraInfo(XmlNode overspeedNode)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ShowOverspeed = true;
            });

            // Looks for a child whose id is the warning parameter, then reads the value attribute
            // of that child's first param element as the threshold.
            foreach (XmlNode paramNode in overspeedNode.ChildNodes)
            {
                int paramType;
                if (paramNode.Attributes != null && Int32.TryParse(paramNode.Attributes["id"].Value.ToString(), out paramType) &&
                    paramType == (byte)VehiOverSpeedParams.Worning)
                {
                    var subparamNode = paramNode.SelectSingleNode("param")?.Attributes;
                    if (subparamNode != null)
                    {
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            // "km/h" is appended as literal text; this value is not passed through
                            // the configured speed unit the way the gauge and chart values are.
                            OverspeedThreshold = subparamNode["value"].Value.ToString() + "km/h";
                        });
                    }
                }
            }
        }

        private void DecodeVehiDriverMatchedExtraInfo(XmlNode driverMatchedNode)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ShowDriverMatchSuc = true;
                MapVisibility = Visibility.Collapsed;
                IllegalReportingVisibility = Visibility.Collapsed;
                CompareResult = ResourceHelper.FindKey("DriverIdentity_MatchingSuccess");
            });
            // The structure expected is subtype, then a child whose id is DriverMatchedInfo, then
            // grandchildren that each carry an id and a value. Each grandchild pair is applied
            // through UpdateDriverMatchInfo.
            foreach (XmlNode paramNode in driverMatchedNode.ChildNodes)
            {
                int paramType;
                if (paramNode.Attributes != null && Int32.TryParse(paramNode.Attributes["id"].Value, out paramType) &&
                    paramType == (byte)VehiDriverMatchedParams.DriverMatchedInfo)
                {
                    foreach (XmlNode subParamNode in paramNode.ChildNodes)
                    {
                        if (subParamNode.Attributes != null)
                        {
                            var paramId = subParamNode.Attributes["id"].Value;
                            var paramValue = subParamNode.Attributes["value"].Value;
                            UpdateDriverMatchInfo(paramId, paramValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps one id and value pair from the XML onto the comparison panel. Each call is queued
        /// to the UI thread on its own. Unknown ids change nothing except showing the threshold
        /// row. Conversion errors, such as a non-numeric compareway, are swallowed, so the affected
        /// field keeps its earlier value.
        /// </summary>
        private void UpdateDriverMatchInfo(string paramId, string paramValue)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                try
                {
                    ShowSimilarThreshold = true;
                    if (paramId.Equals("comparesimilarthreshold"))
                    {
                        // The value is shown as sent, followed by "%". For example, "80" shows as
                        // "(80%)".
                        SimilarThreshold = ResourceHelper.FindKey("DriverIdentity_similarDegreeThreshold") + "(" +
                                           paramValue + "%)";
                    }
                    else if (paramId.Equals("comparesimilarvalue"))
                    {
                        // Scaled by 0.01, so "8000" gives 80, on the same scale as the binary
                        // blob's similarity.
                        SimilarValue = (paramValue.ToDouble() * 0.01);
                    }

                    else if (paramId.Equals("compareway"))
                    {
                        CompareType = VehicleStatusHelper.GetSimilarTypeDesc(Convert.ToInt32(paramValue));
                    }

                    else if (paramId.Equals("faceid"))
                    {
                        FaceId = paramValue;
                    }

                    else if (paramId.Equals("picformat"))
                    {
                        PicFormat = VehicleStatusHelper.GetSimilarPicFormatDesc(Convert.ToInt32(paramValue));
                    }

                    else if (paramId.Equals("picurl"))
                    {
                        PicUrl = paramValue;
                    }

                    else if (paramId.Equals("platpicurl"))
                    {
                        PlatformPhotoUrl = paramValue;
                    }

                    else if (paramId.Equals("reason"))
                    {
                        CompareResult = VehicleStatusHelper.GetMatchResultDesc(Convert.ToInt32(paramValue));
                    }
                }
                catch (Exception)
                {

                }
            });
        }

        /// <summary>
        /// Mirrors DecodeVehiDriverMatchedExtraInfo: it sets the failure flag and text, then reads
        /// the pairs under the DriverNotMatchedInfo child.
        /// </summary>
        private void DecodeVehiDriverNotMatchedExtraInfo(XmlNode driverNotMatchedNode)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ShowDriverMatchFailed = true;
                MapVisibility = Visibility.Collapsed;
                IllegalReportingVisibility = Visibility.Collapsed;
                CompareResult = ResourceHelper.FindKey("DriverIdentity_MatchingFailure");
            });

            foreach (XmlNode paramNode in driverNotMatchedNode.ChildNodes)
            {
                int paramType;
                if (paramNode.Attributes != null && Int32.TryParse(paramNode.Attributes["id"].Value, out paramType) &&
                    paramType == (byte)VehiDriverNotMatchedParams.DriverNotMatchedInfo)
                {
                    foreach (XmlNode subParamNode in paramNode.ChildNodes)
                    {
                        if (subParamNode.Attributes != null)
                        {
                            var paramId = subParamNode.Attributes["id"].Value;
                            var paramValue = subParamNode.Attributes["value"].Value;
                            UpdateDriverMatchInfo(paramId, paramValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. It caches the attachment zip under the temp folder, extracts it,
        /// then on the UI thread lists the files and starts track decoding on another task. Any
        /// unexpected exception is logged, and the loading overlay may then stay shown.
        /// </summary>
        private void DownloadAlarmAttachments(PeripheralAlarmModel alarm)
        {
            try
            {
                // An empty URL and the exact text "no attachment" both mean there is nothing to
                // fetch, and the overlay is never shown.
                if (string.IsNullOrEmpty(alarm.AttachmentUrl) || alarm.AttachmentUrl == "no attachment") return;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsLoading = true;
                });
                // The server IP is used as a folder name, so alarms from different servers are
                // cached in separate folders.
                var platformDir = Path.Combine(Path.GetTempPath(), UserHelper.Instance.CurrentUser.ServerIp);
                if (!Directory.Exists(platformDir))
                {
                    Directory.CreateDirectory(platformDir);
                }

                var compressName = Path.GetFileNameWithoutExtension(alarm.AttachmentUrl);
                // The zip is saved as "<url file name>.tmp" and extracted into a folder of the
                // same name beside it. For example, ".../abc.zip" gives abc.tmp and the folder
                // abc.
                var filePath = Path.Combine(platformDir, compressName) + ".tmp";
                CommonHelper.Info("download attachments,url:" + alarm.AttachmentUrl);
                CommonHelper.Info("local file path: " + filePath);
                // Download returns true at once when a non-empty .tmp file already exists, so
                // opening the same alarm again skips the network.
                if (Download(alarm.AttachmentUrl, filePath))
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsLoading = false;
                    });
                    var compressDir = Path.Combine(platformDir, compressName);
                    if (!Directory.Exists(compressDir))
                    {
                        Directory.CreateDirectory(compressDir);
                    }

                    try
                    {
                        using (ZipArchive file = ZipFile.OpenRead(filePath))
                        {
                            // The base path ends with a separator so that the prefix test below
                            // cannot accept a sibling folder such as "abc2" when the base is
                            // "abc".
                            string baseDir = Path.GetFullPath(compressDir);
                            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                baseDir += Path.DirectorySeparatorChar;
                            }

                            foreach (ZipArchiveEntry entry in file.Entries)
                            {
                                string destination = Path.GetFullPath(Path.Combine(compressDir, entry.FullName));
                                // Entries whose full path resolves outside the extraction folder
                                // are skipped.
                                if (!destination.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)) continue;
                                // Directory entries have an empty Name and are skipped. Their
                                // folders are created as needed when files are written.
                                if (string.IsNullOrEmpty(entry.Name)) continue;
                                // Files that already exist are left untouched, so a cached
                                // extraction is reused and not overwritten.
                                if (File.Exists(destination)) continue;
                                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                                entry.ExtractToFile(destination);
                            }
                        }

                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            GetAlarmAttachments(compressDir);
                            // The track is decoded on another task only after the lists are
                            // filled, because GetAlarmTrackData searches AlarmTextList for the
                            // track file.
                            Task.Factory.StartNew(GetAlarmTrackData);   //获取报警位置信息
                        });
                    }
                    catch (Exception ex)
                    {
                        // The bad .tmp file is deleted so that the next open downloads it again
                        // instead of hitting the cache in Download.
                        File.Delete(filePath);
                        CommonHelper.Info("extract alarm attachment failed,url(" + alarm.AttachmentUrl + "),error info:" + ex.Message);
                    }
                }
                else
                {
                    // When the download fails, the overlay is hidden and a tip is shown; nothing
                    // is extracted or listed.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        IsLoading = false;
                    });
                    ShowTip(ResourceHelper.FindKey("RecordRDownFail"));
                }
            }
            catch (Exception ex)
            {
                CommonHelper.Info("DownloadAlarmAttachments exception  ,url(" + alarm.AttachmentUrl + "),error info:" + ex.Message);
            }
        }

        /// <summary>
        /// A .bin file in the text list is preferred over a .vdr file. If neither exists, the
        /// earlier track data is left as it is. The speed curve is rebuilt on the UI thread in
        /// every case.
        /// </summary>
        private void GetAlarmTrackData()
        {
            var trackFile = AlarmTextList.FirstOrDefault(f => f.AttachmentUrl.ToLower().EndsWith(".bin"));
            if (trackFile == null)
            {
                var vdrFile = AlarmTextList.FirstOrDefault(f => f.AttachmentUrl.ToLower().EndsWith(".vdr"));
                if (vdrFile != null)
                {
                    GetVdrFileData(vdrFile);
                }
            }
            else
            {
                GetBinFileData(trackFile);
            }
            DispatcherHelper.CheckBeginInvokeOnUI(ResetSpeedCurveAndGauge);
        }

        private void GetBinFileData(AlarmAttachmentModel file)
        {
            // Cleared before the device check, so a missing device leaves an empty track and no
            // timeline event is published.
            _vehicleTrackDatas.Clear();
            var dev = DeviceManager.Instance.GetDevice(SrcData.DevId);
            if (dev == null) return;
            // The file is read as back-to-back fixed-size records, each the marshalled size of
            // AlarmTrackData_S.
            int dtoSize = Marshal.SizeOf(typeof(AlarmTrackData_S));
            using (var fs = new FileStream(file.AttachmentUrl, FileMode.Open))
            {
                if (fs.Length == 0)
                {
                    return;
                }
                using (BinaryReader bw = new BinaryReader(fs, Encoding.ASCII))
                {
                    int readSize = 0;
                    while (true)
                    {
                        try
                        {
                            // At end of file ReadBytes returns fewer bytes than asked for.
                            // Marshal.Copy of dtoSize bytes then throws, and the catch ends the
                            // loop.
                            var buffer = bw.ReadBytes(dtoSize);
                            // Each record is copied into unmanaged memory so it can be marshalled
                            // into the struct, then converted and freed.
                            var ptr = Marshal.AllocHGlobal(dtoSize);
                            Marshal.Copy(buffer, 0, ptr, dtoSize);
                            var trackData = AlarmTrackDataDto.ConvertDto(ptr.IntPtrToStruct<AlarmTrackData_S>());
                            Marshal.FreeHGlobal(ptr);
                            trackData.DevName = dev?.DevName;
                            trackData.DevId = dev?.DevID;
                            trackData.Id = dev.nID;
                            _vehicleTrackDatas.Add(trackData);
                            // Reading stops after the record whose CurrentBlockIndex is the last
                            // block. For example, with DataBlockNum 3, it stops after the record
                            // with index 2 even if more bytes follow.
                            if (trackData.DataBlockNum - 1 == trackData.CurrentBlockIndex)
                            {
                                break;
                            }
                            readSize += dtoSize;
                        }
                        catch
                        {
                            break;
                        }
                    }
                }
            }

            // Publishes the number of points so the player's timeline has one step per track
            // point; progress indices come back to OnUpdateTrackPoint.
            _eventAggregator.GetEvent<SetVideoTimeLineEvent>().Publish(_vehicleTrackDatas.Count);
        }

        /// <summary>
        /// Reads a .vdr track with the same record layout, device stamping, stop rules and timeline
        /// event as GetBinFileData.
        /// </summary>
        private void GetVdrFileData(AlarmAttachmentModel file)
        {
            _vehicleTrackDatas.Clear();
            var dev = DeviceManager.Instance.GetDevice(SrcData.DevId);
            if (dev == null) return;
            int dtoSize = Marshal.SizeOf(typeof(AlarmTrackData_S));
            using (var fs = new FileStream(file.AttachmentUrl, FileMode.Open))
            {
                if (fs.Length == 0)
                {
                    return;
                }
                using (BinaryReader bw = new BinaryReader(fs, Encoding.ASCII))
                {
                    int readSize = 0;
                    while (true)
                    {
                        try
                        {
                            var buffer = bw.ReadBytes(dtoSize);
                            var ptr = Marshal.AllocHGlobal(dtoSize);
                            Marshal.Copy(buffer, 0, ptr, dtoSize);
                            var trackData = AlarmTrackDataDto.ConvertDto(ptr.IntPtrToStruct<AlarmTrackData_S>());
                            Marshal.FreeHGlobal(ptr);
                            trackData.DevName = dev?.DevName;
                            trackData.DevId = dev?.DevID;
                            trackData.Id = dev.nID;
                            _vehicleTrackDatas.Add(trackData);
                            if (trackData.DataBlockNum - 1 == trackData.CurrentBlockIndex)
                            {
                                break;
                            }
                            readSize += dtoSize;
                        }
                        catch
                        {
                            break;
                        }
                    }
                }
            }

            _eventAggregator.GetEvent<SetVideoTimeLineEvent>().Publish(_vehicleTrackDatas.Count);
        }

        /// <summary>
        /// Sends the message to whichever view shows tips, through the event aggregator.
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel
            {
                Message = message
            });
        }

        /// <summary>
        /// Saves the URL's response body to localfile in 512-byte chunks. A non-empty existing file
        /// counts as already downloaded. An empty response body returns false, and a request
        /// failure is logged and returns false. startPos is always 0 here, so no range header is
        /// added.
        /// </summary>
        private bool Download(string url, string localfile)
        {
            try
            {
                bool flag = false;
                long startPos = 0; //文件开始位置
                FileStream fs; //文件流对象
                if (File.Exists(localfile))
                {
                    // The whole file is read only to check its length. An empty file left by an
                    // earlier failed attempt is truncated and downloaded again.
                    byte[] bArr = File.ReadAllBytes(localfile);
                    if (bArr.Length == 0)
                    {
                        fs = new FileStream(localfile, FileMode.Create);
                        startPos = 0;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    fs = new FileStream(localfile, FileMode.Create);
                    startPos = 0;
                }
                try
                {
                    //打开网络连接
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    if (startPos > 0)
                    {
                        httpWebRequest.AddRange((int)startPos);
                    }
                    //向服务器请求,获得服务器的回应数据流
                    Stream sr = httpWebRequest.GetResponse().GetResponseStream();
                    try
                    {
                        byte[] bytes = new byte[512];
                        int c = sr.Read(bytes, 0, bytes.Length);
                        // A zero-length first read returns false. The finally block still closes
                        // fs, leaving an empty file that the next call downloads again.
                        if (c == 0)
                        {
                            CommonHelper.Info("zip file demaged or format is not correct,size of zip file is zero.");
                            return false;
                        }

                        while (c > 0)
                        {
                            fs.Write(bytes, 0, c);
                            c = sr.Read(bytes, 0, bytes.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.Info("read response stream failed,error msg:(" + ex.Message + ")");
                    }
                    finally
                    {
                        if (sr != null) sr.Close();
                    }
                    flag = true;
                }
                catch (Exception e)
                {
                    flag = false;
                    CommonHelper.Info("download (" + url + ") failed,error msg:(" + e.Message + ")");
                }
                finally
                {
                    // The local stream is closed on every path through the request, including the
                    // early false return.
                    fs.Close();
                }

                return flag;
            }
            catch (Exception ex)
            {
                CommonHelper.Info("Download (" + url + ") failed,error msg:(" + ex.Message + ")");
                return false;
            }
        }

        /// <summary>
        /// Needs a current video with a path. After a pause it asks the player to resume. Otherwise
        /// it rebuilds the speed curve and starts the video again from the beginning.
        /// </summary>
        private void OnReplayVideo()
        {
            if (CurrentVideo == null || string.IsNullOrEmpty(CurrentVideo.AttachmentUrl)) return;
            IsPlaying = true;
            if (_isPaused)
            {
                _eventAggregator.GetEvent<RecoverFromPauseVideoEvent>().Publish(CurrentVideo);
                return;
            }

            ResetSpeedCurveAndGauge();
            _eventAggregator.GetEvent<ReplayVideoEvent>().Publish(CurrentVideo);
        }

        /// <summary>
        /// Audio attachments are played here or opened in the media view, and the current video is
        /// left as it is. Any other attachment passed in is treated as the video to play: audio
        /// stops, selection moves to it, the curve and map route are rebuilt, and the player is
        /// told to start.
        /// </summary>
        private void OnPlayVideo(AlarmAttachmentModel attach)
        {
            if (attach == null)
            {
                return;
            }

            if (attach.AttachmentType == (int)AttachmentType.Audio)
            {
                // The comparison is case-sensitive, so only a lowercase ".wav" uses SoundPlayer;
                // anything else, including ".WAV", opens the media view.
                if (Path.GetExtension(attach.AttachmentUrl) == ".wav")
                {
                    _audioPlayer.SoundLocation = attach.AttachmentUrl;
                    _audioPlayer.Play();
                }
                else
                {
                    _eventAggregator.GetEvent<ShowMediaViewEvent>().Publish(
                        new MediaViewModel
                        {
                            MediaType = MediaType.Recording,
                            UrlSource = attach.AttachmentUrl,
                            Title = attach.AttachmentName
                        });
                }
            }
            else
            {
                _audioPlayer.Stop();
                IsPlaying = false;
                _isPaused = false;
                AlarmAttachs.Where(a => a.AttachmentUrl != attach.AttachmentUrl).ToList()
                    .ForEach(d => d.IsSelected = false);
                attach.IsSelected = true;
                ShowImage = false;
                // The curve and the route are rebuilt from the track decoded for this alarm; the
                // video itself does not change them.
                ResetSpeedCurveAndGauge();
                DrawTrack();
                // The selected attachment is copied into the existing CurrentVideo, so every event
                // sends the same object.
                CurrentVideo.MemberClone(attach);
                // IsPlaying stays false until the player calls this callback, so the play state
                // follows actual playback rather than the command.
                CurrentVideo.Callback = () =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { IsPlaying = true; });
                };
                _eventAggregator.GetEvent<PlayVideoEvent>()
                    .Publish(CurrentVideo);
            }
        }

        /// <summary>
        /// Clears the chart, zeroes the gauge, then adds one point per distinct GpsTime, in track
        /// order. For example, two points both at 10:00:00 with raw speeds 365 and 370 give a
        /// single point of 36.5 converted to the configured unit. Adds go through the dispatcher
        /// because callers can be on the UI thread or on a pool thread.
        /// </summary>
        private void ResetSpeedCurveAndGauge()
        {
            TrackValues?.Clear();
            Speed = CommonHelper.GetSpeedWithUnit(0, AppHelper.Instance.GetSpeedUnit());
            GpsSpeed = 0;
            for (int i = 0; i < _vehicleTrackDatas.Count; i++)
            {
                // Duplicate times are found by scanning the points already in TrackValues, so the
                // cost grows with the square of the track length.
                if (TrackValues.Count(data => data.RecordTime == _vehicleTrackDatas[i].GpsTime) <= 0)
                {
                    var spd = CommonHelper.ConvertBySpeedUnit(_vehicleTrackDatas[i].GpsSpeed / 10.0, AppHelper.Instance.GetSpeedUnit());
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        TrackValues.Add(new DateModel
                        {
                            RecordTime = _vehicleTrackDatas[i].GpsTime,
                            DataValue = Math.Round(spd, 2),
                        });
                    });
                }
            }
        }

        private void OnPausePlayVideo()
        {
            // The flags are set before the null check, so pausing with no current video still
            // counts as paused for OnReplayVideo.
            IsPlaying = false;
            _isPaused = true;

            if (CurrentVideo == null) return;
            _eventAggregator.GetEvent<PausePlayVideoEvent>().Publish(CurrentVideo);
        }

        private void OnStopPlayVideo()
        {
            IsPlaying = false;
            _isPaused = false;
            // The curve is reset before the stop is published, so it goes back to the full track
            // even if no video is current.
            ResetSpeedCurveAndGauge();
            if (CurrentVideo == null) return;
            // This view model also receives this event on the UI thread through
            // OnStopPlayVideo(model), which only resets the flags again.
            _eventAggregator.GetEvent<StopPlayVideoEvent>().Publish(CurrentVideo);
        }

        /// <summary>
        /// Stops playback, disposes the sound player, empties the track and tells the map to remove
        /// the drawn route. The subscriptions made in the constructor are left in place.
        /// </summary>
        public override void OnUnloaded()
        {
            OnStopPlayVideo();
            _audioPlayer?.Stop();
            _audioPlayer?.Dispose();
            _vehicleTrackDatas?.Clear();
            _eventAggregator.GetEvent<DeleteAlarmTrackEvent>().Publish(true);
            GC.Collect();
        }

        private void OnCancelDownload()
        {
            // Only hides the overlay. DownloadAlarmAttachments keeps running and still fills the
            // lists when it finishes.
            IsLoading = false;
        }

        private void OnShowAttachment(AlarmAttachmentModel attach)
        {
            // Selection is cleared on every other attachment first, whatever type the clicked one
            // is.
            AlarmAttachs.Where(a => a.AttachmentUrl != attach.AttachmentUrl).ToList()
                .ForEach(d => d.IsSelected = false);
            // Showing an image stops audio and any video, and points both the viewer and PicUrl at
            // the file.
            if (attach.AttachmentType == (int)AttachmentType.Image)
            {
                _audioPlayer.Stop();
                OnStopPlayVideo();
                attach.IsSelected = true;
                ShowImage = true;
                CurrentImageUrl = attach.AttachmentUrl;
                PicUrl = attach.AttachmentUrl;
            }
            else
            {
                // For non-image attachments only the selection changes; the viewer is hidden and
                // its image cleared.
                ShowImage = false;
                attach.IsSelected = true;
                CurrentImageUrl = string.Empty;
            }
        }
    }
}
