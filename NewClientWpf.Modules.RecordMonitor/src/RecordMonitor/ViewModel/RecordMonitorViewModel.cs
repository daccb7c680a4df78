/*
 * Backs a recorded-file monitor view: it takes record search results from the event aggregator,
 * lists them in ObcVFile, and from there plays them remotely, opens local copies, cuts, uploads,
 * or queues downloads into ObcDownVFile. Remote playback first publishes a
 * NoticeChannelCountEvent, and only its FinishAction publishes the file list as a SendMediaSearch
 * DataEvent. Range downloads go through StartDown, which opens a media handle, registers
 * FUNRealMsgCB_Down and maps the struct pointer to the queue entry in dicIntp_Video. Progress
 * arrives through FunMsgGPSFile_GPSileDat callbacks and a 3-second timer, which also starts
 * waiting entries while fewer than MaxDownNumber are running. Timers exist only after the first
 * OnLoad, and CurrDeviceModel is a one-device cache shared by most paths.
 */
namespace NewClientWpf.Modules.RecordMonitor.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Input;
    using CommonServiceLocator;
    using Microsoft.Win32;
    using NewClientWpf.Apis;
    using static NewClientWpf.Apis.MediaNetLIB;
    using NewClientWpf.Data;
    using NewClientWpf.Infrastructure;
    using NewClientWpf.Infrastructure.CommonStructs;
    using NewClientWpf.Infrastructure.Interfaces;
    using NewClientWpf.Model;
    using NewClientWpf.Model.Events.PayloadEvents;
    using NewClientWpf.Modules.RecordMonitor.Event;
    using NewClientWpf.Modules.RecordMonitor.View;
    using NewClientWpf.PubStubEvents;
    using NewClientWpf.Service;
    using NewClientWpf.Util;
    using NewClientWpf.Util.Extensions;
    using Prism.Commands;
    using Prism.Events;
    using GPSFile_S = NewClientWpf.Data.GPSFile_S;
    using Timer = System.Threading.Timer;

    [Export]
    public partial class RecordMonitorViewModel : ObservableBase
    {
        /// <summary>
        /// Every handle operation in this view model goes through this service: opening a handle,
        /// setting its callback, starting and stopping a download, and closing it. It is resolved
        /// once from the service locator when the instance is built.
        /// </summary>
        private readonly IMediaNetService mediaService = ServiceLocator.Current.GetInstance<IMediaNetService>();
        private List<FUNMsgCBTwo> LsdownCallBack = new List<FUNMsgCBTwo>();
        /// <summary>
        /// StartDown adds each FUNRealMsgCB delegate it hands to the media library to this list.
        /// Keeping a managed reference means the garbage collector cannot reclaim a delegate while
        /// native code may still call it.
        /// </summary>
        private List<FUNRealMsgCB> LsPartialFUNRealMsgCB = new List<FUNRealMsgCB>();
        /// <summary>
        /// The key is the user pointer of a download callback cast to int. FunMsgGPSFile_GPSileDat
        /// subtracts the stored time from the current time to get the interval it uses for the
        /// speed figure.
        /// </summary>
        private Dictionary<int, DateTime> DiroldDate = new Dictionary<int, DateTime>(); //Record previous download callback time   
        /// <summary>
        /// Both the timer's queue step and every StartDown branch compare this limit with the
        /// number of entries whose iStatus is DownloadStart or DownloadProgress. The constructor
        /// replaces the default with the RecordDownloadRoutes setting.
        /// </summary>
        private int MaxDownNumber = 4;//Download the maximum number at the same time
        /// <summary>
        /// 24 × 3600 seconds. In DownLoadFile, a file whose end second reaches this value cannot be
        /// split and gets no map option.
        /// </summary>
        private int daySeconds = 86400;

        /// <summary>
        /// These values arrive as nMsg in download callbacks and are also stored in
        /// VideoFileModel.iStatus as queue state. The timer starts DownloadWait entries, and
        /// DownloadStart and DownloadProgress count toward MaxDownNumber. There is no member with
        /// the value 5.
        /// </summary>
        public enum MessageCallbackStatus
        {
            DownloadWait = 0,
            DownloadFail = 1,
            DownloadStart = 2,
            DownloadFinish = 3,
            DownloadProgress = 4,
            DownloadDatProgress = 6,
            DownloadDatGenerate = 7,
        }

        #region Download
        //下载任务定时器
        private Timer _downTaskTimer;

        //设备状态检查定时器
        private Timer _checkOfflieTimer;
        #endregion
        /// <summary>
        /// The key is the struct pointer passed as user data to PBSetPlayMsgCallBack and
        /// PBStartDown. FUNRealMsgCB_Down uses the pUsr it receives to find the queue entry, then
        /// removes the pair. Pairs are added only after PBStartDown returns 0.
        /// </summary>
        private Dictionary<IntPtr, VideoFileModel> dicIntp_Video = new Dictionary<IntPtr, VideoFileModel>();
        /// <summary>
        /// Holds the CodeValue of the last RecordSearchResult. DownLoadFile, RemotePlay and
        /// RemoteDatPlay use it to choose between the media, picture and log-file branches.
        /// </summary>
        private int _fileType;
        private string aviFormat = ".avi";
        private string grecFormat = ".grec";
        private string datFormat = ".dat";
        /// <summary>
        /// Every download path is built under this root as DevName(DevID)\date\file. The root comes
        /// from the RECCONFIG setting or the drive-root fallback set in the constructor.
        /// </summary>
        private string _strRecordDownPath;
        /// <summary>
        /// DataEvent clears this flag on each search result and sets it when any file's Location
        /// equals the localized local-disk label. While it is set, both playback methods open the
        /// file locally instead of streaming it.
        /// </summary>
        private bool isLoaclSearch;
        /// <summary>
        /// OnLoad clears this flag on the first Loaded command, so InitTimer runs only once even if
        /// the view is loaded again.
        /// </summary>
        private bool isFirstLoad = true;
        /// <summary>
        /// 重置GPS端
        /// </summary>
        public Action OnInit;
        /// <summary>
        /// OnShowCut raises this with true and OnCancelCut raises it with false, so the view can
        /// switch its cut buttons.
        /// </summary>
        public Action<bool> OnShowCutBtn;

        IEventAggregator _eventAggregator;
        IAppSettingService _appSettingService;
        /// <summary>
        /// A single-entry device cache filled by GetCurrDevice. IsNewDat and OnConfirmCut read it
        /// directly, so they see whichever device was looked up last.
        /// </summary>
        DeviceModel CurrDeviceModel;//当前设备


        /// <summary>
        /// The order matters: commands and subscriptions are set up first, then the download root
        /// and the list collections, and last the concurrency limit. Timers are not created here;
        /// OnLoad creates them.
        /// </summary>
        [ImportingConstructor]
        public RecordMonitorViewModel(IEventAggregator eventAggregator,
            IAppSettingService appSettingService)
        {
            _eventAggregator = eventAggregator;
            _appSettingService = appSettingService;

            InitCmd();
            Subscribe();


            // The stored path is used only if it is non-empty and the folder still exists.
            // Otherwise a fixed folder on the drive of the application is used, for example
            // D:\App\ gives D:\GPS_DOWNLOAD\DOWNLOAD_FILE\.
            _strRecordDownPath = _appSettingService.GetAppSetting("RECCONFIG", "RecordDownloadPath", "");
            if (string.IsNullOrEmpty(_strRecordDownPath) || !Directory.Exists(_strRecordDownPath))
            {
                _strRecordDownPath = Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory) + "GPS_DOWNLOAD\\DOWNLOAD_FILE\\";
            }

            ObcVFile = new ObservableCollection<VideoFileModel>();
            ObcDownVFile = new ObservableCollection<VideoFileModel>();
            DiskTypeDataSource = new ObservableCollection<KeyValueModel>();
            StreamTypeDataSource = new ObservableCollection<KeyValueModel>();
            TempVideoFile = new ObservableCollection<VideoFileModel>();


            // An empty RecordDownloadRoutes setting keeps the limit at 4. A non-numeric value
            // makes Convert.ToInt32 throw, so construction fails.
            var str = _appSettingService.GetAppSettingByKey("RecordDownloadRoutes");
            MaxDownNumber = string.IsNullOrEmpty(str) ? 4 : Convert.ToInt32(str);
        }


        #region 公共属性
        /// <summary>
        /// OnDatMutiPlay and OnDatDownLoad check channel overlap against these entries. Each
        /// entry's GpSFile is cast to GPSFileDat_S there, so every entry must carry that struct.
        /// </summary>
        public ObservableCollection<VideoFileModel> TempVideoFile { get; set; }
        private ObservableCollection<VideoFileModel> _obcVFile;
        /// <summary> 录像文件列表 </summary>
        public ObservableCollection<VideoFileModel> ObcVFile
        {
            get { return _obcVFile; }
            set
            {
                this.Set(() => ObcVFile, ref _obcVFile, value);
            }
        }

        /// <summary>
        /// The first VideoRecordSearchEvent handler in Subscribe empties this list and the
        /// stream-type list on every new search.
        /// </summary>
        ObservableCollection<KeyValueModel> _diskTypeDataSource;
        public ObservableCollection<KeyValueModel> DiskTypeDataSource
        {
            get { return _diskTypeDataSource; }
            set
            {
                this.Set(() => DiskTypeDataSource, ref _diskTypeDataSource, value);
            }
        }

        ObservableCollection<KeyValueModel> _StreamTypeDataSource;
        public ObservableCollection<KeyValueModel> StreamTypeDataSource
        {
            get { return _StreamTypeDataSource; }
            set
            {
                this.Set(() => StreamTypeDataSource, ref _StreamTypeDataSource, value);
            }
        }



        private ObservableCollection<VideoFileModel> _obcDownVFile;
        /// <summary>
        /// 下载任务列表
        /// </summary>
        public ObservableCollection<VideoFileModel> ObcDownVFile
        {
            get
            {
                return _obcDownVFile;
            }

            set
            {
                this.Set(() => ObcDownVFile, ref _obcDownVFile, value);
            }
        }

        Visibility _fileTypeVisual;
        /// <summary> 文件类型是否显示 </summary>
        public Visibility FileTypeVisual
        {
            get { return _fileTypeVisual; }

            set
            {
                this.Set(() => FileTypeVisual, ref _fileTypeVisual, value);
            }
        }

        Visibility _AlarmTypeVisual = Visibility.Collapsed;
        /// <summary> 警告类型是否显示 </summary>
        public Visibility AlarmTypeVisual
        {
            get { return _AlarmTypeVisual; }

            set
            {
                this.Set(() => AlarmTypeVisual, ref _AlarmTypeVisual, value);
            }
        }
        Visibility _diskTypeVisual = Visibility.Collapsed;
        /// <summary> 磁盘类型是否显示 </summary>
        public Visibility DiskTypeVisual
        {
            get { return _diskTypeVisual; }

            set
            {
                this.Set(() => DiskTypeVisual, ref _diskTypeVisual, value);
            }
        }

        Visibility _RecodDat;
        public Visibility RecodDat
        {
            get { return _RecodDat; }

            set
            {
                this.Set(() => RecodDat, ref _RecodDat, value);
            }
        }

        /// <summary>
        /// OnShowCut and OnCancelCut set ShowCut and ShowConfirm to opposite states, so only one of
        /// the two buttons is visible at a time.
        /// </summary>
        Visibility _ShowCut = Visibility.Collapsed;
        public Visibility ShowCut
        {
            get { return _ShowCut; }

            set
            {
                this.Set(() => ShowCut, ref _ShowCut, value);
            }
        }

        Visibility _ShowConfirm = Visibility.Collapsed;
        public Visibility ShowConfirm
        {
            get { return _ShowConfirm; }

            set
            {
                this.Set(() => ShowConfirm, ref _ShowConfirm, value);
            }
        }

        /// <summary>
        /// The view sets these public fields. The dat play and download methods swap start and end
        /// when they are reversed, and use only their hour, minute and second.
        /// </summary>
        public DateTime DatTimeStart;
        public DateTime DatTimeEnd;
        public List<int> LsDatChannel;
        /// <summary>
        /// OnDatSingePlay writes this channel number into the single struct it publishes.
        /// </summary>
        public int CurrChannel = 0;

        /// <summary>
        /// Read again from the user's XML permission at the start of every DownLoadFile call.
        /// </summary>
        bool downInAdvanceSwitch;
        #endregion dat录像的回放

        #region 剪切
        /// <summary>
        /// OnShowCut makes the markers visible. OnCancelCut does not hide them again.
        /// </summary>
        Visibility _ShowMark = Visibility.Collapsed;
        public Visibility ShowMark
        {
            get { return _ShowMark; }

            set
            {
                this.Set(() => ShowMark, ref _ShowMark, value);
            }
        }


        Visibility _ShowFileList = Visibility.Visible;
        public Visibility ShowFileList
        {
            get { return _ShowFileList; }

            set
            {
                this.Set(() => ShowFileList, ref _ShowFileList, value);
            }
        }

        /// <summary>
        /// OnConfirmCut parses Time1 and Time2 with Convert.ToDateTime and passes them in ascending
        /// order, so they may be entered either way round.
        /// </summary>
        string _Time1 = "00:00:00";
        public string Time1
        {
            get { return _Time1; }

            set
            {
                this.Set(() => Time1, ref _Time1, value);
            }
        }

        string _Time2 = "00:00:00";
        public string Time2
        {
            get { return _Time2; }

            set
            {
                this.Set(() => Time2, ref _Time2, value);
            }
        }
        #endregion
        public DelegateCommand LoadedCommand { get; private set; }
        public DelegateCommand<object> DownFileCmd { get; private set; }
        public DelegateCommand<VideoFileModel> RecordStartDownloadCommand { get; private set; }
        public DelegateCommand<VideoFileModel> RecordContinueDownloadCommand { get; private set; }
        public DelegateCommand<VideoFileModel> RecordStopDownloadCommand { get; private set; }
        public DelegateCommand<VideoFileModel> RemotePlaybackCommand { get; private set; }
        public DelegateCommand<VideoFileModel> RemoteSinglePlaybackCommand { get; private set; }
        public DelegateCommand<VideoFileModel> TrackPlaybackCommand { get; private set; }
        public DelegateCommand<VideoFileModel> AddFtpTaskCommand { get; private set; }
        public DelegateCommand<VideoFileModel> OpenRecordFileCommand { get; private set; }
        public DelegateCommand<VideoFileModel> OpenFolderCommand { get; private set; }
        public DelegateCommand<VideoFileModel> DeleteRecordFileCommand { get; private set; }
        public DelegateCommand<VideoFileModel> SetDownloadPathCommand { get; private set; }

        public DelegateCommand ConfirmCommand { get; private set; }
        public DelegateCommand CancelCommand { get; private set; }
        public DelegateCommand ShowCutCommand { get; private set; }

        public DelegateCommand DatSinglePlayCommand { get; private set; }
        public DelegateCommand DatMultiPlayCommand { get; private set; }
        public DelegateCommand DatDownLoadCommand { get; private set; }

        public DelegateCommand<VideoFileModel> UploadCommand { get; private set; }


        /// <summary>
        /// Binds each command to its handler. Commands typed on VideoFileModel receive the row the
        /// view passes as the command parameter.
        /// </summary>
        void InitCmd()
        {
            RemotePlaybackCommand = new DelegateCommand<VideoFileModel>(RemotePlayback); //远程回放
            RemoteSinglePlaybackCommand = new DelegateCommand<VideoFileModel>(RemoteSinglePlayback); //单文件播放
            TrackPlaybackCommand = new DelegateCommand<VideoFileModel>(TrackPlayback); //轨迹回放
            AddFtpTaskCommand = new DelegateCommand<VideoFileModel>(AddFtpTask); //上传文件
            OpenRecordFileCommand = new DelegateCommand<VideoFileModel>(OpenFile); //打开录像文件
            RecordStartDownloadCommand = new DelegateCommand<VideoFileModel>(DownLoadFile); //开始下载
            RecordStopDownloadCommand = new DelegateCommand<VideoFileModel>(StopDownload); //停止下载
            DeleteRecordFileCommand = new DelegateCommand<VideoFileModel>(DeleteFile); //删除下载文件
            SetDownloadPathCommand = new DelegateCommand<VideoFileModel>(SetDownloadPath); //设置下载目录
            RecordContinueDownloadCommand = new DelegateCommand<VideoFileModel>(OnContinueDownload); //继续下载
            OpenFolderCommand = new DelegateCommand<VideoFileModel>(OpenFolder); //打开文件夹

            ShowCutCommand = new DelegateCommand(OnShowCut);
            ConfirmCommand = new DelegateCommand(OnConfirmCut);
            CancelCommand = new DelegateCommand(OnCancelCut);
            UploadCommand = new DelegateCommand<VideoFileModel>(OnUpload);
            LoadedCommand = new DelegateCommand(OnLoad);

            DatSinglePlayCommand = new DelegateCommand(OnDatSingePlay);
            DatMultiPlayCommand = new DelegateCommand(OnDatMutiPlay);
            DatDownLoadCommand = new DelegateCommand(OnDatDownLoad);
            LsDatChannel = new List<int>();
        }

        /// <summary>
        /// Returns the cached device when its DevID matches; otherwise it asks DeviceManager and
        /// replaces the cache with the result, even if that result is null. For example, calls for
        /// A, A, B reach DeviceManager twice.
        /// </summary>
        DeviceModel GetCurrDevice(string devId)
        {
            if (CurrDeviceModel?.DevID == devId)
            {
                return CurrDeviceModel;
            }
            CurrDeviceModel = DeviceManager.Instance.GetDevice(devId);
            return CurrDeviceModel;
        }


        void OnDownTask(object o)
        {
        }

        /// <summary>
        /// Registers two handlers each for VideoRecordSearchEvent and DataEvent, so a new search
        /// clears the source lists and the file list, and each data event reaches both DataEvent
        /// and PartialDownload.
        /// </summary>
        void Subscribe()
        {
            _eventAggregator.GetEvent<VideoRecordSearchEvent>().Subscribe(s =>
            {
                this.DiskTypeDataSource.Clear();
                this.StreamTypeDataSource.Clear();
            });

            _eventAggregator.GetEvent<DataEvent>().Subscribe(data =>
            {
                DataEvent(data);
            });


            _eventAggregator.GetEvent<VideoRecordSearchEvent>().Subscribe(s =>
            {
                ClearData();
            });

            _eventAggregator.GetEvent<DataEvent>().Subscribe(data =>
            {
                PartialDownload(data);
            });
            _eventAggregator.GetEvent<ClosingShellEvent>().Subscribe(p =>
            {
                // ClosingShellEvent is handled on the publisher thread, so both timers are already
                // disabled when the publish call returns. Timeout.Infinite as due time stops
                // further callbacks.
                _downTaskTimer?.Change(Timeout.Infinite, int.MaxValue);
                _checkOfflieTimer?.Change(Timeout.Infinite, int.MaxValue);
            }, ThreadOption.PublisherThread);
        }


        /// <summary>
        /// Converts a clock time to seconds since midnight, for example 13:05:30 gives 13×3600 +
        /// 5×60 + 30 = 47130.
        /// </summary>
        private uint GetSec(int hour, int min, int sec)
        {
            return (uint)((hour * 3600) + (min * 60) + sec);
        }


        /// <summary>
        /// Plays channel CurrChannel of the first listed dat file over the DatTimeStart–DatTimeEnd
        /// window. It does nothing when the list is empty.
        /// </summary>
        void OnDatSingePlay()
        {
            if (ObcVFile.Count == 0)
            {
                return;
            }

            GPSFileDat_S realFile = (GPSFileDat_S)ObcVFile[0].GpSFile;

            List<GPSFileDat_S> lsGpsDat = new List<GPSFileDat_S>();
            // The new struct copies every field of the first file except the channel, which
            // becomes CurrChannel, and the begin and end seconds, which come from DatTimeStart and
            // DatTimeEnd.
            GPSFileDat_S gpsfile = new GPSFileDat_S
            {
                audioType = realFile.audioType,
                bRecording = realFile.bRecording,
                cDiskNum = realFile.cDiskNum,
                cDiskType = realFile.cDiskType,
                nDay = realFile.nDay,
                nYear = realFile.nYear,
                nMonth = realFile.nMonth,
                nChn = CurrChannel,
                nFileType = realFile.nFileType,
                nLocation = realFile.nLocation,
                szDevIDNO = realFile.szDevIDNO,
                nSvrID = realFile.nSvrID,
                szFile = realFile.szFile,
                uiBegintime = GetSec(DatTimeStart.Hour, DatTimeStart.Minute, DatTimeStart.Second),
                uiEndtime = GetSec(DatTimeEnd.Hour, DatTimeEnd.Minute, DatTimeEnd.Second),
                nAlarmInfo = realFile.nAlarmInfo,
                streamType = realFile.streamType
            };

            lsGpsDat.Add(gpsfile);
            // Announces one channel first. The SendMediaSearch DataEvent with the struct list goes
            // out only when the receiver of the notice calls FinishAction, and that publish is
            // posted to the UI thread.
            _eventAggregator.GetEvent<NoticeChannelCountEvent>().Publish(new NoticeRecChannelCount()
            {

                Count = 1,
                FinishAction = () =>
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                        {
                            Module = (int)DataEventEnum.SpecialDataType,
                            Code = (int)ConstCode.SendMediaSearch,
                            Obj = lsGpsDat

                        });
                    });
                }
            });
        }
        /// <summary>
        /// Opens the dat time-and-channel dialog in play mode. The dialog opens on the UI thread
        /// after a 200 ms pause on a worker task.
        /// </summary>
        public void OnDatMutiPlay()
        {
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(200);//防止 服务未响应
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (ObcVFile.Count == 0)
                    {
                        return;
                    }
                    // Swaps reversed times before they seed the dialog, so it always opens with
                    // start ≤ end.
                    if (DatTimeStart > DatTimeEnd)
                    {
                        var temp = DatTimeStart;
                        DatTimeStart = DatTimeEnd;
                        DatTimeEnd = temp;
                    }
                    var window = new NewClientWpf.Modules.Device.MyWindow.SetDatPlayBackWindow(DatTimeStart, DatTimeEnd, LsDatChannel, false);
                    // Runs when the user confirms a selection. For every checked channel it builds
                    // a struct from the first listed file, using the dialog's times and that
                    // channel.
                    window.OnSelectTimeChannel += (vm) =>
                    {
                        List<CheckboxObj> channelInfo = vm.ChannelInfo.ToList();
                        var timeBegin = vm.TimeBegin;
                        var timeEnd = vm.TimeEnd;

                        List<GPSFileDat_S> lsGpsDat = new List<GPSFileDat_S>();
                        GPSFileDat_S realFile = (GPSFileDat_S)ObcVFile[0].GpSFile;

                        // The overlap test uses DatTimeStart and DatTimeEnd in seconds of the day,
                        // not the times chosen in the dialog.
                        int startSec = DatTimeStart.Hour * 3600 + DatTimeStart.Minute * 60 + DatTimeStart.Second;
                        int endSec = DatTimeEnd.Hour * 3600 + DatTimeEnd.Minute * 60 + DatTimeEnd.Second;

                        foreach (var item in channelInfo)
                        {
                            var ch = item.Index;
                            if (item.Checked)
                            {
                                GPSFileDat_S gpsfile = new GPSFileDat_S
                                {
                                    audioType = realFile.audioType,
                                    bRecording = realFile.bRecording,
                                    cDiskNum = realFile.cDiskNum,
                                    cDiskType = realFile.cDiskType,
                                    nDay = realFile.nDay,
                                    nYear = realFile.nYear,
                                    nMonth = realFile.nMonth,
                                    nChn = ch,
                                    nFileType = realFile.nFileType,
                                    nLocation = realFile.nLocation,
                                    szDevIDNO = realFile.szDevIDNO,
                                    nSvrID = realFile.nSvrID,
                                    szFile = realFile.szFile,
                                    uiBegintime = GetSec(timeBegin.Hour, timeBegin.Minute, timeBegin.Second),
                                    uiEndtime = GetSec(timeEnd.Hour, timeEnd.Minute, timeEnd.Second),
                                    nAlarmInfo = realFile.nAlarmInfo,
                                    streamType = realFile.streamType
                                };
                                VideoFileModel resFile = null;
                                foreach (var temFile in TempVideoFile)
                                {
                                    var gpsF = (GPSFileDat_S)temFile.GpSFile;
                                    Console.WriteLine($"startSec:{startSec} endSec:{endSec}   uiBegTime:{gpsF.uiBegintime}  uiEndTime: {gpsF.uiEndtime}");
                                }
                                // Only TempVideoFile segments on the same channel can match. If
                                // several match, the last one is kept, and the struct is added
                                // only if at least one matched.
                                foreach (var temFile in TempVideoFile)
                                {

                                    if (temFile.Chnanel == item.Index)
                                    {
                                        var gpsFile = (GPSFileDat_S)temFile.GpSFile;
                                        // A segment overlaps when either end of the search range
                                        // lies inside it, or either end of the segment lies inside
                                        // the range. Touching ends count: a range of 3600–7200
                                        // matches a segment of 7200–9000.
                                        if (startSec >= gpsFile.uiBegintime && startSec <= gpsFile.uiEndtime ||
                                            endSec >= gpsFile.uiBegintime && endSec <= gpsFile.uiEndtime ||
                                          gpsFile.uiBegintime >= startSec && gpsFile.uiBegintime <= endSec ||
                                          gpsFile.uiEndtime >= startSec && gpsFile.uiEndtime <= endSec)
                                        {
                                            resFile = temFile;
                                        }
                                    }
                                }
                                if (resFile != null)
                                {
                                    lsGpsDat.Add(gpsfile);
                                }
                            }
                        }

                        // The announced count is the number of channels shown in the dialog,
                        // checked or not. The published list holds only checked channels with
                        // overlapping segments.
                        _eventAggregator.GetEvent<NoticeChannelCountEvent>().Publish(new NoticeRecChannelCount()
                        {

                            Count = channelInfo.Count,
                            FinishAction = () =>
                            {
                                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                {
                                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                                    {
                                        Module = (int)DataEventEnum.SpecialDataType,
                                        Code = (int)ConstCode.SendMediaSearch,
                                        Obj = lsGpsDat

                                    });
                                });
                            }
                        });
                    };
                    window.ShowDialog();
                });
            });
        }

        /// <summary>
        /// Same dialog as the multi-play method, but in download mode. Each checked channel that
        /// has an overlapping segment becomes a download through StartDownFile.
        /// </summary>
        public void OnDatDownLoad()
        {
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(200);//防止 服务未响应
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (DatTimeStart > DatTimeEnd)
                    {
                        var temp = DatTimeStart;
                        DatTimeStart = DatTimeEnd;
                        DatTimeEnd = temp;
                    }
                    var window = new NewClientWpf.Modules.Device.MyWindow.SetDatPlayBackWindow(DatTimeStart, DatTimeEnd, LsDatChannel, true);
                    window.OnSelectTimeChannel += (vm) =>
                    {
                        List<CheckboxObj> channelInfo = vm.ChannelInfo.ToList();
                        var timeBegin = vm.TimeBegin;
                        var timeEnd = vm.TimeEnd;
                        int startSec = DatTimeStart.Hour * 3600 + DatTimeStart.Minute * 60 + DatTimeStart.Second;
                        int endSec = DatTimeEnd.Hour * 3600 + DatTimeEnd.Minute * 60 + DatTimeEnd.Second;
                        List<GPSFileDat_S> lsGpsDat = new List<GPSFileDat_S>();

                        // Finds the first TempVideoFile segment on any channel that overlaps the
                        // DatTimeStart–DatTimeEnd window.
                        var resFile = TempVideoFile.FirstOrDefault(x =>
                        {
                            var gpsFile = (GPSFileDat_S)x.GpSFile;
                            Console.WriteLine($"startSec:{startSec} endSec:{endSec}   uiBegTime:{gpsFile.uiBegintime}  uiEndTime: {gpsFile.uiEndtime}");
                            return startSec >= gpsFile.uiBegintime && startSec <= gpsFile.uiEndtime ||
                                endSec >= gpsFile.uiBegintime && endSec <= gpsFile.uiEndtime ||
                              gpsFile.uiBegintime >= startSec && gpsFile.uiBegintime <= endSec ||
                              gpsFile.uiEndtime >= startSec && gpsFile.uiEndtime <= endSec;
                        });
                        var resFile2 = TempVideoFile.FirstOrDefault(x =>
                        {
                            var gpsFile = (GPSFileDat_S)x.GpSFile;
                            Console.WriteLine($"startSec:{startSec} endSec:{endSec}   uiBegTime:{gpsFile.uiBegintime}  uiEndTime: {gpsFile.uiEndtime}");
                            return startSec >= gpsFile.uiBegintime && startSec <= gpsFile.uiEndtime ||
                                endSec >= gpsFile.uiBegintime && endSec <= gpsFile.uiEndtime ||
                              gpsFile.uiBegintime >= startSec && gpsFile.uiBegintime <= endSec ||
                              gpsFile.uiEndtime >= startSec && gpsFile.uiEndtime <= endSec;
                        });

                        // The template struct is the first overlapping segment, or the first
                        // TempVideoFile entry when nothing overlaps. TempVideoFile and ObcVFile
                        // must both be non-empty here.
                        var realFile = (GPSFileDat_S)TempVideoFile[0].GpSFile;
                        if (resFile != null)
                        {
                            realFile = (GPSFileDat_S)resFile.GpSFile;
                        }
                        var temp = ObcVFile[0];
                        var temp2 = DeviceManager.Instance.GetDevice(temp.DevIDNO);
                        foreach (var item in channelInfo)
                        {
                            if (item.Checked)
                            {
                                GPSFileDat_S gpsfile = new GPSFileDat_S
                                {
                                    audioType = realFile.audioType,
                                    bRecording = realFile.bRecording,
                                    cDiskNum = realFile.cDiskNum,
                                    cDiskType = realFile.cDiskType,
                                    nDay = realFile.nDay,
                                    nYear = realFile.nYear,
                                    nMonth = realFile.nMonth,
                                    nChn = item.Index,
                                    nFileType = realFile.nFileType,
                                    nLocation = realFile.nLocation,
                                    szDevIDNO = realFile.szDevIDNO,
                                    nSvrID = realFile.nSvrID,
                                    szFile = realFile.szFile,
                                    uiBegintime = GetSec(timeBegin.Hour, timeBegin.Minute, timeBegin.Second),
                                    uiEndtime = GetSec(timeEnd.Hour, timeEnd.Minute, timeEnd.Second),
                                    streamType = realFile.streamType,
                                    nAlarmInfo = realFile.nAlarmInfo
                                };
                                lsGpsDat.Add(gpsfile);
                                // The struct built for this channel is turned into a queue model.
                                // The AVI choice made in the dialog is copied onto it, so later
                                // naming can switch the extension.
                                VideoFileModel model = ModelHelper.DatToVedioFile(gpsfile, true, true, false);
                                model.IsDownLoadAvi = window.IsAvi;
                                VideoFileModel resFile1 = null;
                                foreach (var temFile in TempVideoFile)
                                {

                                    if (temFile.Chnanel == item.Index)
                                    {
                                        var gpsFile = (GPSFileDat_S)temFile.GpSFile;
                                        if (startSec >= gpsFile.uiBegintime && startSec <= gpsFile.uiEndtime ||
                                            endSec >= gpsFile.uiBegintime && endSec <= gpsFile.uiEndtime ||
                                          gpsFile.uiBegintime >= startSec && gpsFile.uiBegintime <= endSec ||
                                          gpsFile.uiEndtime >= startSec && gpsFile.uiEndtime <= endSec)
                                        {
                                            resFile1 = temFile;
                                        }
                                    }
                                }
                                // Just as in multi-play, a channel is downloaded only when one of
                                // its TempVideoFile segments overlaps the search window.
                                if (resFile1 != null)
                                {
                                    StartDownFile(model);
                                }
                            }
                        }
                        // Published with null once every channel has been handled.
                        _eventAggregator.GetEvent<SelectDownEvent>().Publish(null);
                    };
                    window.ShowDialog();
                });
            });
        }

        /// <summary>
        /// Enters cut mode: markers and the confirm button appear, and the cut button is hidden.
        /// </summary>
        void OnShowCut()
        {
            ShowMark = Visibility.Visible;
            ShowCut = Visibility.Collapsed;
            ShowConfirm = Visibility.Visible;
            OnShowCutBtn?.Invoke(true);
        }

        /// <summary>
        /// Opens the cut settings dialog for the listed files with the marked times in order. It
        /// also passes a folder named after the current device, creating it if needed.
        /// </summary>
        void OnConfirmCut()
        {
            var win = new RecordCutSettingsWindow();
            DateTime start = Convert.ToDateTime(Time1);
            DateTime end = Convert.ToDateTime(Time2);

            List<KeyValueModel> source = new List<KeyValueModel>();

            // Collects each channel once, keyed by its number as text. Files on channels 1, 1 and
            // 2 give two entries.
            foreach (var item in ObcVFile)
            {
                if (source.FirstOrDefault(x => x.Value == item.Chnanel.ToString()) == null)
                {
                    source.Add(new KeyValueModel()
                    {
                        Name = item.ChnanelName,
                        Value = item.Chnanel.ToString(),
                    });
                }
            }

            // Refreshes the cached device from the first listed file. The next line reads
            // CurrDeviceModel directly, so ObcVFile must not be empty here.
            GetCurrDevice(ObcVFile[0].DevIDNO);

            // ReplaceChar escapes characters that are not allowed in a folder name, so a device
            // name containing '/' or ':' still produces a single folder level.
            string route = Path.Combine(_strRecordDownPath ?? "", ReplaceChar(CurrDeviceModel.DevName + "(" + CurrDeviceModel.DevID + ")"));
            if (!Directory.Exists(route))
            {
                Directory.CreateDirectory(route);
            }
            // Passes the earlier time as start and the later as end. Time1 10:00 with Time2 09:00
            // gives 09:00–10:00.
            RecordCutSettingsViewModel vm = new RecordCutSettingsViewModel(start > end ? end : start, start > end ? start : end, source, route, ObcVFile);
            win.DataContext = vm;

            win.ShowDialog();
        }

        /// <summary>
        /// Leaves cut mode by swapping the buttons back. ShowMark stays as it is.
        /// </summary>
        private void OnCancelCut()
        {
            ShowConfirm = Visibility.Collapsed;
            ShowCut = Visibility.Visible;
            OnShowCutBtn?.Invoke(false);
        }

        /// <summary>
        /// Creates the retry timer and the progress and queue timer. Both callbacks run on
        /// thread-pool threads; the per-entry updates are posted to the UI thread.
        /// </summary>
        void InitTimer()
        {

            // Once a minute it finds failed downloads that have not finished and whose device is
            // online again, and resumes them through OnContinueDownload.
            TimerCallback tcbcheckOfflieTimerTimer = x =>
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    foreach (var item in ObcDownVFile)
                    {
                        if (!item.DownLoadFinished && item.iStatus == (int)MessageCallbackStatus.DownloadFail && GetCurrDevice(item.DevIDNO).IOnline == 1)
                        {
                            // Entries whose error code is 0, 62 or 111 are not resumed
                            // automatically; the user has to restart them.
                            if (item.DownLoadErrorCode != 0 && item.DownLoadErrorCode != 62 && item.DownLoadErrorCode != 111)
                            {
                                OnContinueDownload(item); //继续下载逻辑
                            }
                        }
                    }
                });
            };
            // First check 10 seconds after the timers are created, then every 60 seconds.
            _checkOfflieTimer = new Timer(tcbcheckOfflieTimerTimer, "",
                (int)TimeSpan.FromSeconds(10).TotalMilliseconds,
                (int)TimeSpan.FromSeconds(60).TotalMilliseconds);

            // Each tick first refreshes the progress of range downloads, then starts at most one
            // waiting entry if a download slot is free.
            TimerCallback tcb = x =>
             {
                 DispatcherHelper.CheckBeginInvokeOnUI(() =>
                 {
                     foreach (var item in ObcDownVFile)
                     {
                         // Only range downloads (IsFulldownload false) are polled here. Full
                         // downloads get their progress from the message callbacks.
                         if (!item.IsFulldownload)
                         {
                             int nDownSize = 0;
                             if (item.DownHnadle != 0)
                             {
                                 // Asks the media library how many milliseconds the handle has
                                 // downloaded. A return value of 0 means nDownSize holds a valid
                                 // figure.
                                 int ret = MediaNetLIB.NETMEDIA_PBGetDownTime(item.DownHnadle, ref nDownSize);
                                 if (ret == 0)
                                 {
                                     Console.WriteLine("DownHnadle:" + item.DownHnadle);
                                     Console.WriteLine("nDownMinSecends:" + nDownSize);
                                     int downDuration = item.DownEndTime - item.DownBeginTime;

                                     // Readings beyond the file's full length in milliseconds are
                                     // ignored, which leaves the displayed figures unchanged for
                                     // that tick.
                                     if (nDownSize <= item.AllSeconds * 1000)
                                     {

                                         if (item.DownLoadFinished)
                                         {
                                             item.Status = ResourceHelper.FindKey("RecordRDownSuc");
                                             item.DeleteRecordVisual = true;
                                             item.DownPercent = "100%";
                                         }
                                         else
                                         {
                                             int downBeginSec = item.DownBeginTime;
                                             int downEndSec = item.endSecond;
                                             // The downloaded time counts from the file start, so
                                             // the offset of the range inside the file is
                                             // subtracted. File start 36000, range start 36600 and
                                             // a reading of 900000 ms give 900 − 600 = 300 s; with
                                             // a 600 s range, p becomes 0.5.
                                             int DownSeconds = nDownSize / 1000 - (downBeginSec - item.FileBeginSec);
                                             int downLoadLength = GetFileSize(item.FilePath);
                                             // Speed is the growth of the file on disk, or of its
                                             // .tmp file, since the last tick, in KB and never
                                             // below 0. DownLoadLength keeps this tick's size for
                                             // the next comparison.
                                             int speed = Math.Max(downLoadLength - item.DownLoadLength, 0) / 1024;
                                             item.DownLoadLength = downLoadLength;

                                             double p = DownSeconds * 1.0 / downDuration;
                                             item.DeleteRecordVisual = true;
                                             if (p > 0)
                                             {
                                                 // Values above 1 are clamped, so the percent text
                                                 // never passes 100 with two decimals. When
                                                 // DownRecToGrec is set, the size column is also
                                                 // refreshed from the bytes on disk.
                                                 item.DownPercent = string.Format("{0:p2}", p > 1 ? 1 : p);

                                                 if (DeviceManager.DownRecToGrec)
                                                 {
                                                     item.Len = string.Format("{0:f2}MB", item.DownLoadLength / (1024 * 1024f));
                                                 }
                                             }
                                             else
                                             {
                                                 item.DownPercent = string.Empty;
                                             }
                                             if (speed >= 1024)
                                             {

                                                 // 3,145,728 bytes of growth are 3072 KB, which is ≥
                                                 // 1024, so the text reads 3 MB/S. The figure is
                                                 // capped at 10.
                                                 item.DownSpeed = Math.Min(Math.Round(speed * 1d / 1024d, 2), 10) + "MB/S";
                                             }
                                             else
                                             {
                                                 item.DownSpeed = speed + "KB/S";
                                             }


                                             // Completion is recognized only by the literal text
                                             // "100%". Once it matches, the entry becomes finished
                                             // and openable and its start and stop buttons are
                                             // hidden.
                                             if (item.DownPercent.Equals("100%"))
                                             {
                                                 item.DownSpeed = "";
                                                 item.Status = ResourceHelper.FindKey("RecordRDownSuc");
                                                 item.DownLoadFinished = true;
                                                 item.OpenRecordVisual = true;

                                                 item.StartDownloadVisual = false;
                                                 item.StopDownloadVisual = false;
                                             }
                                             else
                                             {
                                                 item.OpenRecordVisual = false;
                                                 item.StartDownloadVisual = false;
                                                 item.StopDownloadVisual = true;
                                             }
                                         }
                                     }
                                 }
                             }
                         }
                     }
                 });

                 //开始下载
                 if (ObcDownVFile.Count > 0)
                 {
                     // Counts the entries that hold a slot, that is, those in DownloadStart or
                     // DownloadProgress. The scan runs over a ToList snapshot on the timer thread.
                     var runningDownCount = ObcDownVFile.ToList().FindAll(y => y.iStatus == (int)MessageCallbackStatus.DownloadStart || y.iStatus == (int)MessageCallbackStatus.DownloadProgress)?.Count;

                     // With MaxDownNumber 4 and four downloads running, nothing starts this tick.
                     // A queue of five waiting entries therefore drains one entry per 3-second
                     // tick at most.
                     if (runningDownCount < MaxDownNumber)
                     {
                         // Takes the first waiting entry in list order. A range entry is resumed
                         // as a range, and any other entry is offered as a full download.
                         var dlFile = ObcDownVFile.ToList().Find(z => z.iStatus == (int)MessageCallbackStatus.DownloadWait);
                         if (dlFile != null)
                         {
                             if (!dlFile.IsFulldownload)
                             {
                                 WaitToDownLoad(dlFile, false);
                                 return;
                             }
                             WaitToDownLoad(dlFile, true);
                         }
                     }
                 }
             };

            // The first tick comes after 1 second, then one every 3 seconds.
            _downTaskTimer = new Timer(tcb, "", 1000, (int)TimeSpan.FromSeconds(3).TotalMilliseconds);
        }

        /// <summary> 图片文件上传服务器 </summary>
        void OnUpload(VideoFileModel model)
        {
            // Publishes the row as a CustomAddFTPTask DataEvent. The FTP upload subscriber takes
            // it from there.
            _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
            {
                Module = (int)DataEventEnum.CustomAddFTPTask,
                Obj = model
            });
        }

        /// <summary>
        /// Starts a queued entry on the UI thread. A full request without DownRecToGrec goes to
        /// StartDownFile; anything else is turned into a range download, and the file name is
        /// chosen from the struct type and the configuration.
        /// </summary>
        void WaitToDownLoad(VideoFileModel model, bool isFullDown = true)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                // DownRecToGrec overrides a full-download request, so with that flag every entry
                // is started as a range.
                if (!DeviceManager.DownRecToGrec && isFullDown)
                {
                    model.IsFulldownload = true;
                    this.StartDownFile(model);
                    return;
                }
                model.IsFulldownload = false;

                if (model.GpSFile != null)
                {
                    // Entries with the older struct resume with the range and file name stored on
                    // the queue entry.
                    if (model.GpSFile.GetType() == typeof(GPSFile_S))
                    {
                        var realFile = (GPSFile_S)model.GpSFile;
                        StartDown(model, model.DownBeginTime, model.DownEndTime, model.FileName);
                        return;
                    }
                    if (model.GpSFile.GetType() == typeof(GPSFileDat_S))
                    {
                        // With DownRecToGrec, a dat entry downloads its whole struct range as the
                        // entry's base name with .grec, for example x.dat gives x.grec.
                        if (DeviceManager.DownRecToGrec)
                        {
                            var realFile = (GPSFileDat_S)model.GpSFile;
                            var sourceFileName = FormatDownDatFilePath((GPSFileDat_S)model.GpSFile, (int)realFile.uiBegintime, (int)realFile.uiEndtime);

                            sourceFileName = Path.GetFileNameWithoutExtension(model.FileName) + ".grec";
                            StartDown(model, (int)realFile.uiBegintime, (int)realFile.uiEndtime, sourceFileName);

                            return;
                        }



                        // For dat entries under the custom type checked on the next line, the
                        // generated name is used unless the entry covers the struct's whole span
                        // and is a .dat file; then it becomes the base name with .avi.
                        // ForMatAVi_MP4 then applies the MP4 or AVI choice.
                        var realFile1 = (GPSFileDat_S)model.GpSFile;
                        if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.TSG_daltario.ToString())
                        {
                            string fileName = FormatDownDatFilePath(realFile1, (int)realFile1.uiBegintime, (int)realFile1.uiEndtime);
                            // AllSeconds 600 with a struct span of 600 and the name x.dat gives
                            // x.avi; if IsDownLoadMp4 is set, ForMatAVi_MP4 then turns it into
                            // x.mp4.
                            if (model.AllSeconds == realFile1.uiEndtime - realFile1.uiBegintime && model.FileName.ToLower().EndsWith(".dat"))
                            {
                                fileName = Path.GetFileNameWithoutExtension(model.FileName) + ".avi";
                            }
                            fileName = ForMatAVi_MP4(fileName, model.IsDownLoadMp4, model.IsDownLoadAvi);
                            if (DeviceManager.DownRecToGrec)
                            {
                                fileName = Path.GetFileNameWithoutExtension(model.FileName) + ".grec";
                            }
                            StartDown(model, (int)realFile1.uiBegintime, (int)realFile1.uiEndtime, fileName);
                            return;
                        }

                        // Dat entries that match neither configuration fall back to StartDownFile.
                        StartDownFile(model);
                    }
                }
            });
        }

        /// <summary>
        /// Starts the timers on the first Loaded command only, so later Loaded events do not create
        /// duplicate timers.
        /// </summary>
        void OnLoad()
        {
            if (isFirstLoad)
            {
                isFirstLoad = false;
                InitTimer();
            }
        }
        /// <summary>
        /// True only when the server version is at least 8231205 and the cached device reports
        /// RecSearchCmdVer 1. Because it reads CurrDeviceModel, a GetCurrDevice call must come
        /// first.
        /// </summary>
        private bool IsNewDat()
        {
            return AppHelper.Instance.GetSvrVersion() >= 8231205 && CurrDeviceModel.RecSearchCmdVer == 1;
        }
        /// <summary>
        /// 开始下载录像
        /// </summary>
        /// <param name="model"></param>
        void DownLoadFile(VideoFileModel model)
        {
            // Handles a download request from a row. Media and .wav files take the multi-channel,
            // single-channel or single-file route with a time-selection dialog; other file types
            // queue every checked file, or the clicked one, as full downloads. The final
            // SelectDownEvent is skipped on early returns.
            downInAdvanceSwitch = UserPrivilegeManager.Instance.HasXmlPermission("config.recordDownInAdvanceSwitch");
            bool isWAV = false;
            // The check is case-sensitive, so .WAV is not treated as audio.
            if (model.FileName.EndsWith(".wav"))
            {
                isWAV = true;
            }
            if (_fileType == Gn6466CTable.MEDIA_FILE_TYPE || isWAV)
            {
                // A denied privacy channel stops the request only when at most one file is
                // checked. With several checked, the loop below skips denied files one by one.
                if (!HasRightsViewPrivacyChannels(GetCurrDevice(model.DevIDNO), model.Chnanel))
                {
                    if (ObcVFile.ToList().FindAll(x => x.IsChecked).Count <= 1)
                    {
                        this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                        return;
                    }
                }

                // The clicked row's struct type decides which cast is used for every checked row
                // in the multi-channel branch.
                var isOld = model.GpSFile.GetType() == typeof(GPSFile_S);
                GPSFile_S gPSFile_S = default(GPSFile_S);
                GPSFileDat_S gPSFileDat_S = default(GPSFileDat_S);

                // Clears the shared map-owner flag before any selection dialog can open.
                CommonHelper.IsOnwerMap = false;

                var isOpenMap = false;
                // The map option in the time dialog is offered only for files whose nLocation is
                // 1, and never for audio.
                if (isOld)
                {
                    gPSFile_S = (GPSFile_S)model.GpSFile;
                    if (gPSFile_S.nLocation == 1 && !isWAV)
                    {
                        isOpenMap = true;
                    }
                }
                else
                {
                    gPSFileDat_S = (GPSFileDat_S)model.GpSFile;
                    if (gPSFileDat_S.nLocation == 1 && !isWAV)
                    {
                        isOpenMap = true;
                    }
                }

                //多通道下载
                if (ObcVFile.Count > 0)
                {
                    // Several checked rows, with the clicked row among them, queue each checked
                    // row that is allowed and not yet in the download list. Otherwise the
                    // single-channel dialog opens.
                    if (ObcVFile.ToList().FindAll(x => x.IsChecked).Count > 1 && model.IsChecked)
                    {
                        List<string> denyFileList = new List<string>();
                        bool hasRight = false;
                        foreach (var item in ObcVFile)//录像文件列表
                        {
                            if (item.IsChecked && HasRightsViewPrivacyChannels(GetCurrDevice(item.DevIDNO), item.Chnanel))
                            {
                                hasRight = true;
                                // Rows whose name is already in the download list are not queued
                                // again; they are collected so that one popup can report them.
                                if (!ObcDownVFile.Any(f => f.FileName.Equals(item.FileName)))
                                {
                                    // With DownRecToGrec every checked row becomes a range over
                                    // its full struct span: old structs are named base.avi, dat
                                    // structs base.grec.
                                    if (DeviceManager.DownRecToGrec)
                                    {
                                        item.IsFulldownload = false;
                                        if (isOld)
                                        {
                                            var gpsFile = (GPSFile_S)item.GpSFile;
                                            var fileName = Path.GetFileNameWithoutExtension(item.FileName) + aviFormat;
                                            if (!ObcDownVFile.Any(file => file.FileName.Equals(fileName)))
                                            {
                                                StartDown(item, gpsFile.uiBegintime, gpsFile.uiEndtime, fileName);
                                            }
                                        }
                                        else
                                        {
                                            var gPSFileDat = (GPSFileDat_S)item.GpSFile;
                                            var fileName = Path.GetFileNameWithoutExtension(item.FileName) + aviFormat;
                                            // The .avi name is replaced right away, so dat rows
                                            // are checked against and queued under base.grec.
                                            fileName = Path.GetFileNameWithoutExtension(item.FileName) + grecFormat;
                                            if (!ObcDownVFile.Any(file => file.FileName.Equals(fileName)))
                                            {

                                                // This branch runs only for an old-struct row inside
                                                // a dat selection. The name passed on is the .grec
                                                // name after ForMatAVi_MP4 with the clicked row's
                                                // format flags.
                                                if (item.GpSFile.GetType() == typeof(GPSFile_S))
                                                {
                                                    var channelFileName = FormatDownFilePath((GPSFile_S)model.GpSFile, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime);
                                                    if (item.AllSeconds == gPSFileDat.uiEndtime - gPSFileDat.uiBegintime)
                                                    {
                                                        channelFileName = Path.GetFileNameWithoutExtension(item.FileName) + aviFormat;
                                                    }
                                                    channelFileName = ForMatAVi_MP4(fileName, model.IsDownLoadMp4, model.IsDownLoadAvi);
                                                    StartDown(item, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime, channelFileName);
                                                }
                                                else if (item.GpSFile.GetType() == typeof(GPSFileDat_S))
                                                {
                                                    var channelFileName = FormatDownDatFilePath((GPSFileDat_S)item.GpSFile, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime);
                                                    // The dat row is queued as its base name with .grec.
                                                    channelFileName = Path.GetFileNameWithoutExtension(item.FileName) + grecFormat;

                                                    StartDown(item, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime, channelFileName);
                                                }

                                            }
                                        }
                                    }
                                    else if (IsNewDat() && item.FileName.ToLower().EndsWith(".dat") && item.iLen < 250 * 1024 * 1024 || DeviceManager.DownRecToGrec)
                                    {
                                        // Reached for a .dat row under 250 × 1024 × 1024 =
                                        // 262,144,000 bytes on a server where IsNewDat holds, or
                                        // when DownRecToGrec is set. Such rows are downloaded as
                                        // ranges instead of whole files.
                                        item.IsFulldownload = false;
                                        if (isOld)
                                        {
                                            var gpsFile = (GPSFile_S)item.GpSFile;
                                            var fileName = Path.GetFileNameWithoutExtension(item.FileName) + aviFormat;
                                            if (!ObcDownVFile.Any(file => file.FileName.Equals(fileName)))
                                            {
                                                StartDown(item, gpsFile.uiBegintime, gpsFile.uiEndtime, fileName);
                                            }
                                        }
                                        else
                                        {
                                            var gPSFileDat = (GPSFileDat_S)item.GpSFile;
                                            var fileName = Path.GetFileNameWithoutExtension(item.FileName) + aviFormat;
                                            if (DeviceManager.DownRecToGrec)
                                            {
                                                fileName = Path.GetFileNameWithoutExtension(item.FileName) + grecFormat;
                                            }
                                            if (!ObcDownVFile.Any(file => file.FileName.Equals(fileName)))
                                            {
                                                // Only the custom type or DownRecToGrec name and
                                                // start the range here; in any other case the row
                                                // goes to StartDownFile, still flagged as a range.
                                                if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.TSG_daltario.ToString() || DeviceManager.DownRecToGrec)
                                                {
                                                    if (model.GpSFile.GetType() == typeof(GPSFile_S))
                                                    {

                                                        var channelFileName = FormatDownFilePath((GPSFile_S)model.GpSFile, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime);
                                                        // The .avi name applies only when the clicked row
                                                        // covers its whole struct span and is a .dat file.
                                                        if (model.AllSeconds == gPSFileDat.uiEndtime - gPSFileDat.uiBegintime && model.FileName.ToLower().EndsWith(".dat"))
                                                        {
                                                            channelFileName = Path.GetFileNameWithoutExtension(model.FileName) + aviFormat;
                                                        }
                                                        // The name finally passed on is the row's .avi name
                                                        // after ForMatAVi_MP4 with the clicked row's MP4 and
                                                        // AVI flags.
                                                        channelFileName = ForMatAVi_MP4(fileName, model.IsDownLoadMp4, model.IsDownLoadAvi);
                                                        StartDown(item, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime, channelFileName);
                                                    }
                                                    else if (model.GpSFile.GetType() == typeof(GPSFileDat_S))
                                                    {
                                                        var channelFileName = FormatDownDatFilePath((GPSFileDat_S)model.GpSFile, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime);
                                                        if (model.AllSeconds == gPSFileDat.uiEndtime - gPSFileDat.uiBegintime && model.FileName.ToLower().EndsWith(".dat"))
                                                        {
                                                            channelFileName = Path.GetFileNameWithoutExtension(model.FileName) + aviFormat;
                                                        }
                                                        // With DownRecToGrec the .grec name wins; otherwise
                                                        // the row's .avi name goes through ForMatAVi_MP4.
                                                        if (DeviceManager.DownRecToGrec)
                                                        {
                                                            channelFileName = Path.GetFileNameWithoutExtension(model.FileName) + grecFormat;
                                                        }
                                                        if (!DeviceManager.DownRecToGrec)
                                                        {
                                                            channelFileName = ForMatAVi_MP4(fileName, model.IsDownLoadMp4, model.IsDownLoadAvi);
                                                        }

                                                        StartDown(item, (int)gPSFileDat.uiBegintime, (int)gPSFileDat.uiEndtime, channelFileName);
                                                    }
                                                }
                                                else
                                                {
                                                    StartDownFile(item);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Rows that need no range handling are downloaded whole.
                                        item.IsFulldownload = true;
                                        StartDownFile(item);
                                    }
                                }
                                else
                                {
                                    denyFileList.Add(item.FileName);
                                }
                            }
                        }

                        // Shown once if any checked row was already queued.
                        if (denyFileList.Count > 0)
                        {
                            this.ShowPopup(PopupWindowType.Message, ResourceHelper.FindKey("VideoSysTip"), ResourceHelper.FindKey("RecordRDownloaded"));
                        }

                        // If no checked row passed the privacy check, a no-rights tip is shown and
                        // the method ends before SelectDownEvent.
                        if (!hasRight)
                        {
                            this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                            return;
                        }

                    }
                    else//单通道下载
                    {
                        // Single-channel route for an old struct. Audio files without location
                        // data are downloaded whole at once; everything else opens the
                        // time-selection dialog.
                        if (isOld)
                        {
                            if (isWAV && gPSFile_S.nLocation != 1)
                            {
                                StartDownFile(model);
                                return;
                            }

                            bool isSplitFile = true;
                            if (isWAV)
                            {
                                isSplitFile = false;
                            }
                            // A file ending at or after second 86400, for example 86410, runs past
                            // midnight, so splitting and the map are both turned off.
                            if (gPSFile_S.uiEndtime >= daySeconds)
                            {
                                isSplitFile = false;
                                isOpenMap = false;
                            }
                            NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow SelectWindow = new NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow(model.DevIDNO, gPSFile_S.uiBegintime, gPSFile_S.uiEndtime, isOpenMap,
                                isSplitFile);
                            SelectedDtViewModel vm = (SelectedDtViewModel)SelectWindow.DataContext;
                            // Devices of type 17 get the AVI format preselected in the dialog.
                            if (DeviceManager.Instance.GetDevice(model.DevIDNO).DevType == 17)
                            {
                                vm.IsAviFormat = true;
                            }
                            vm.SelectVideoFile = model;
                            SelectWindow.ShowDialog();
                            // Only an OK result continues to the SelectDownEvent publish;
                            // cancelling leaves without it.
                            if (vm.CurrDialogResult != System.Windows.Forms.DialogResult.OK)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // Dat variant of the same route. The dialog also receives a dat flag
                            // and whether the file carries alarm information.
                            if (isWAV && gPSFileDat_S.nLocation != 1)
                            {
                                StartDownFile(model);
                                return;
                            }

                            bool isSplitFile = true;
                            if (isWAV)
                            {
                                isSplitFile = false;
                            }
                            if (gPSFileDat_S.uiEndtime >= daySeconds)
                            {
                                isSplitFile = false;
                                isOpenMap = false;
                            }
                            bool hasAlarmInfo = gPSFileDat_S.nAlarmInfo != 0;

                            NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow SelectWindow = new NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow(model.DevIDNO, (int)gPSFileDat_S.uiBegintime, (int)gPSFileDat_S.uiEndtime, isOpenMap,
                                isSplitFile, true, hasAlarmInfo);
                            SelectedDtViewModel vm = (SelectedDtViewModel)SelectWindow.DataContext;
                            vm.SelectVideoFile = model;
                            SelectWindow.ShowDialog();
                            if (vm.CurrDialogResult != System.Windows.Forms.DialogResult.OK)
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    //单文件下载
                    if (isOld)
                    {
                        // Reached when the file list is empty. It repeats the single-channel
                        // dialog logic for the clicked row.
                        if (isWAV && gPSFile_S.nLocation != 1)
                        {
                            StartDownFile(model);
                            return;
                        }

                        bool isSplitFile = true;
                        if (isWAV)
                        {
                            isSplitFile = false;
                        }
                        if (gPSFile_S.uiEndtime >= daySeconds)
                        {
                            isSplitFile = false;
                            isOpenMap = false;
                        }
                        NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow SelectWindow = new NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow(model.DevIDNO, gPSFile_S.uiBegintime, gPSFile_S.uiEndtime, isOpenMap,
                            isSplitFile);
                        SelectedDtViewModel vm = (SelectedDtViewModel)SelectWindow.DataContext;
                        if (DeviceManager.Instance.GetDevice(model.DevIDNO).DevType == 17)
                        {
                            vm.IsAviFormat = true;
                        }
                        vm.SelectVideoFile = model;
                        SelectWindow.ShowDialog();
                        if (vm.CurrDialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (isWAV && gPSFileDat_S.nLocation != 1)
                        {
                            StartDownFile(model);
                            return;
                        }

                        bool isSplitFile = true;
                        if (isWAV)
                        {
                            isSplitFile = false;
                        }
                        // Same midnight rule as above: an end second of 86400 or more turns
                        // splitting and the map off.
                        if (gPSFileDat_S.uiEndtime >= daySeconds)
                        {
                            isSplitFile = false;
                            isOpenMap = false;
                        }
                        bool hasAlarmInfo = gPSFileDat_S.nAlarmInfo != 0;

                        NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow SelectWindow = new NewClientWpf.Modules.RecordMonitor.Window.SelectedDowntimeWindow(model.DevIDNO, (int)gPSFileDat_S.uiBegintime, (int)gPSFileDat_S.uiEndtime, isOpenMap,
                            isSplitFile, true, hasAlarmInfo);
                        SelectedDtViewModel vm = (SelectedDtViewModel)SelectWindow.DataContext;
                        vm.SelectVideoFile = model;
                        SelectWindow.ShowDialog();
                        if (vm.CurrDialogResult != System.Windows.Forms.DialogResult.OK)
                        {
                            return;
                        }
                    }
                }
            }
            else if (ObcVFile.FirstOrDefault(x => x.IsChecked) != null)
            {
                // For pictures, logs and other non-media types, every checked row not yet queued
                // by name is downloaded whole.
                foreach (var item in ObcVFile)
                {
                    if (item.IsChecked && !ObcDownVFile.Any(f => f.FileName.Equals(item.FileName)))
                    {
                        item.IsFulldownload = true;
                        StartDownFile(item);
                    }
                }
            }
            else
            {
                // Nothing checked: only the clicked row is downloaded whole.
                model.IsFulldownload = true;
                StartDownFile(model);
            }



            // Tells subscribers that a download selection was made.
            _eventAggregator.GetEvent<SelectDownEvent>().Publish(null);
        }
        /// <summary>
        /// 远程回放
        /// </summary>
        void RemotePlayback(VideoFileModel model)
        {
            // Dat structs go to RemoteDatPlay; all others go to RemotePlay in multi-channel mode.
            if (model.GpSFile.GetType() == typeof(GPSFileDat_S))
            {
                RemoteDatPlay(model);
                return;
            }
            RemotePlay(model);
        }

        //是否允许查看该隐私通道
        private bool HasRightsViewPrivacyChannels(DeviceModel dev, int chIdx)
        {
            // Access is allowed when the channel is not marked private, when the user holds the
            // privacy-channel permission, or when the user level is 0.
            return !dev.PrivacyChannels.ChannelEnable(chIdx) ||
                   UserPrivilegeManager.Instance.HasPermission(PermissionCode.PrivacyChannel) ||
                   UserPrivilegeManager.Instance.UsrLevel == 0;
        }

        /// <summary>
        /// 单文件播放（新服务）
        /// </summary>
        /// <param name="model"></param>
        void RemoteSinglePlayback(VideoFileModel model)
        {
            // A row without a search struct is a local file and is opened directly; otherwise only
            // the clicked channel is played.
            if (model.GpSFile == null)
            {
                OpenFile(model);
            }
            else
            {
                if (model.GpSFile.GetType() == typeof(GPSFileDat_S))
                {
                    RemoteDatPlay(model, true);
                    return;
                }
                RemotePlay(model, true);
            }
        }

        /// <summary>
        /// 轨迹回放
        /// </summary>
        void TrackPlayback(VideoFileModel model)
        {
            // Turns the file's date and its begin and end seconds into DateTimes, then asks the
            // track module to replay that device over the same interval.
            DateTime start = DateTime.Now;
            DateTime end = DateTime.Now;
            if (model.GpSFile.GetType() == typeof(GPSFile_S))
            {
                var gpsFile = (GPSFile_S)model.GpSFile;
                // TimeSpan splits seconds into clock parts, for example 45296 gives 12:34:56.
                var startTime = new TimeSpan(0, 0, gpsFile.uiBegintime);
                var endTime = new TimeSpan(0, 0, gpsFile.uiEndtime);
                start = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay, startTime.Hours, startTime.Minutes, startTime.Seconds);
                end = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay, endTime.Hours, endTime.Minutes, endTime.Seconds);
            }
            else if (model.GpSFile.GetType() == typeof(GPSFileDat_S))
            {
                var gpsFile = (GPSFileDat_S)model.GpSFile;
                var startTime = new TimeSpan(0, 0, (int)gpsFile.uiBegintime);
                var endTime = new TimeSpan(0, 0, (int)gpsFile.uiEndtime);
                start = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay, startTime.Hours, startTime.Minutes, startTime.Seconds);
                end = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay, endTime.Hours, endTime.Minutes, endTime.Seconds);
            }
            // The module switch is published before the query, so the track module is active when
            // RemotePlayTrackEvent arrives.
            _eventAggregator.GetEvent<SwitchToModuleEvent>().Publish("TrackModule");
            _eventAggregator.GetEvent<RemotePlayTrackEvent>().Publish(new PathQueryModel()
            {
                DevId = model.DevIDNO,
                BeginTime = start,
                EndTime = end,
                TrackType = 0,
                Distance = 0,
                ParkTime = 0,
            });
        }

        /// <summary> 上传文件至服务器 </summary>
        void AddFtpTask(VideoFileModel model)
        {
            // Publishes the same CustomAddFTPTask event as OnUpload.
            _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
            {
                Module = (int)DataEventEnum.CustomAddFTPTask,
                Obj = model
            });
        }

        /// <summary> 停止下载 </summary>
        void StopDownload(VideoFileModel model)
        {
            // Range downloads are stopped through the playback handle, full downloads through the
            // file-download handle with the "stopped" text.
            if (!model.IsFulldownload)
            {
                StopDown(model);
            }
            else
            {
                StopDownFile(model, ResourceHelper.FindKey("RecordRStopDown"));
            }
        }

        /// <summary> 同时删除录像文件 </summary>
        void DeleteFile(VideoFileModel model)
        {

            // Asks whether the local file should be deleted too. Yes stops the download, removes
            // the row and deletes the file later; No only stops the download and removes the row.
            this.ShowPopup(PopupWindowType.SimpleWindow, ResourceHelper.FindKey("VideoSysTip"), ResourceHelper.FindKey("RecordRSameDelFile"), yesOrNo: true, confirmCommand: new DelegateCommand(() =>
            {
                try
                {
                    if (model == null)
                    {
                        return;
                    }
                    //从集合中删除或暂时取消下载
                    var videofile = model;
                    if (!videofile.IsFulldownload)
                    {
                        // Both stop methods close their handle on a background task, so the file
                        // may still be open right after this call.
                        StopDown(model);
                    }
                    else
                    {
                        StopDownFile(model, ResourceHelper.FindKey("RecordRStopDown"));
                    }
                    ObcDownVFile.Remove(model);

                    Task.Factory.StartNew(() =>
                    {
                        // Waits 2.5 seconds so the background stop can release the file before the
                        // delete is tried. If the file is still locked, the failure is only
                        // logged.
                        Thread.Sleep(2500);//防止 服务未响应
                        if (string.IsNullOrEmpty(videofile.FilePath))
                        {
                            return;
                        }
                        try
                        {
                            //删除文件
                            if (File.Exists(videofile.FilePath))
                            {
                                File.Delete(videofile.FilePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonHelper.LogDebug("DeleteFile:" + ex.Message); //文件被占用时，无法删除
                        }
                    });

                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("DeleteFile:" + ex.Message);
                }
            }), denyCommand: new DelegateCommand(() =>
            {
                if (model == null)
                {
                    return;
                }

                if (!model.IsFulldownload)
                {
                    StopDown(model);
                }
                else
                {
                    StopDownFile(model, ResourceHelper.FindKey("RecordRStopDown"));
                }

                //从集合中删除或暂时取消下载
                ObcDownVFile.Remove(model);
            }));
        }

        /// <summary>
        /// Shows the downloaded file selected in Explorer if its FilePath or FileName exists.
        /// Otherwise it opens the device and date folder, creating it first.
        /// </summary>
        void OpenFolder(VideoFileModel file)
        {
            var dev = GetCurrDevice(file.DevIDNO);
            if (dev == null)
            {
                return;
            }
            if (!HasRightsViewPrivacyChannels(dev, file.Chnanel))
            {
                this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                return;
            }

            if (!string.IsNullOrEmpty(file.FilePath) && File.Exists(file.FilePath))
            {
                Process.Start("Explorer.exe", "/select," + file.FilePath);
                return;
            }
            if (!string.IsNullOrEmpty(file.FileName) && File.Exists(file.FileName))
            {
                Process.Start("Explorer.exe", "/select," + file.FileName);
                return;
            }

            try
            {
                // Unlike OnConfirmCut, the device name is used here without ReplaceChar.
                string route = Path.Combine(_strRecordDownPath ?? "", dev.DevName + "(" + dev.DevID + ")\\" + file.date);

                //当路径不存在时,重新创建一个新路径
                if (!Directory.Exists(route))
                {
                    Directory.CreateDirectory(route);
                }
                Process.Start(route);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("OpenFolder " + ex.Message);
            }
        }

        /// <summary>
        /// Range downloads and .mp4 names restart with the stored range and name; everything else
        /// restarts as a full download. The retry timer also uses this method.
        /// </summary>
        void OnContinueDownload(VideoFileModel model)
        {
            if (!model.IsFulldownload || model.FileName.ToLower().EndsWith(".mp4"))
            {
                StartDown(model, model.DownBeginTime, model.DownEndTime, model.FileName);
            }
            else
            {
                StartDownFile(model);
            }
        }

        //更改下载路径
        void SetDownloadPath(VideoFileModel model)
        {
            // Lets the user pick a new download root. Cancel keeps the current root.
            FolderBrowserDialog path = new FolderBrowserDialog();
            path.Description = ResourceHelper.FindKey("RecordSelectDownDirectory");
            path.ShowNewFolderButton = false;

            if (path.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            // A trailing backslash is appended so the root can be joined directly with the device
            // folder name. The value is read back from the setting service after saving.
            string str = path.SelectedPath.Trim() + "\\";
            _appSettingService.SetAppSetting("RECCONFIG", "RecordDownloadPath", str);
            _strRecordDownPath = _appSettingService.GetAppSetting("RECCONFIG", "RecordDownloadPath", "");
        }

        /// <summary>
        /// Returns the size of the file, or of its .tmp file while the download is still running,
        /// and 0 when neither exists. Files of 2 GiB or more make Convert.ToInt32 throw
        /// OverflowException.
        /// </summary>
        private int GetFileSize(string path)
        {
            int size = 0;
            var tmpPath = path + ".tmp";
            if (File.Exists(path))
            {
                FileInfo fileInfo = new FileInfo(path);
                size = Convert.ToInt32(fileInfo.Length);
            }
            else if (File.Exists(tmpPath))
            {
                FileInfo fileInfo = new FileInfo(tmpPath);
                size = Convert.ToInt32(fileInfo.Length);
            }

            return size;
        }

        //回放Dat类型
        private void RemoteDatPlay(VideoFileModel model, bool isSingleFile = false)
        {
            // Plays dat files: negative channels become 0, and local results open directly. Media
            // results collect the channels to play and publish them, first asking the user for a
            // time range on JT devices.
            if (model.Chnanel < 0)
            {
                model.Chnanel = 0;
            }
            if (isLoaclSearch)
            {
                model.DownType = ResourceHelper.FindKey("RecordLVideo");
                model.FilePath = model.FileName;
                OpenFile(model);
                return;
            }
            // Only media files can be streamed; .wav must be downloaded first, and pictures and
            // logs just show a message.
            if (_fileType == Gn6466CTable.MEDIA_FILE_TYPE)
            {
                var fileName = model.FileName;
                if (fileName.ToLower().EndsWith(".wav"))
                {
                    this.ShowTip(ResourceHelper.FindKey("RecordWavNeedDownLoadPlay"));
                    return;
                }
                GPSFileDat_S gpsDatFlie = (GPSFileDat_S)model.GpSFile;
                List<GPSFileDat_S> lsFile = new List<GPSFileDat_S>();
                foreach (VideoFileModel item in ObcVFile)
                {
                    //单视频回放
                    if (isSingleFile)
                    {
                        // In single mode the loop exists only to check privacy and add the clicked
                        // struct once. It breaks on the first row, so an empty list adds nothing.
                        if (!HasRightsViewPrivacyChannels(GetCurrDevice(model.DevIDNO), model.Chnanel))
                        {
                            this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                            return;
                        }
                        lsFile.Add(gpsDatFlie);
                        break;
                    }
                    GPSFileDat_S temGpsFile = (GPSFileDat_S)item.GpSFile;
                    // Multi mode collects every listed struct from the same device, date and begin
                    // second, once each and only for allowed channels. Three channels of the
                    // segment starting at 36000 give three entries.
                    if (temGpsFile.szDevIDNO.BytesToString(Encoding.UTF8) == gpsDatFlie.szDevIDNO.BytesToString(Encoding.UTF8)
                        && temGpsFile.nYear == gpsDatFlie.nYear && temGpsFile.nMonth == gpsDatFlie.nMonth && temGpsFile.nDay == gpsDatFlie.nDay
                        && temGpsFile.uiBegintime == gpsDatFlie.uiBegintime && !lsFile.Contains(temGpsFile) && HasRightsViewPrivacyChannels(GetCurrDevice(model.DevIDNO), item.Chnanel))
                    {
                        lsFile.Add(temGpsFile);
                    }
                }

                if (!isSingleFile && lsFile.Count == 0)
                {
                    this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                    return;
                }

                var devId = gpsDatFlie.szDevIDNO.BytesToString(Encoding.UTF8);
                var dev = GetCurrDevice(devId);

                _eventAggregator.GetEvent<RecordSelectWindowEvent>().Publish(fileName);

                if (CommonHelper.IsJtDev(dev.DevType))
                {
                    CommonHelper.IsOnwerMap = false;
                    var win = new NewClientWpf.Modules.RecordMonitor.Window.SetPlayBackWindow();
                    // The dialog is seeded with the file's own span: its date at midnight plus
                    // FileBeginSec and FileEndSec.
                    var startTime = Convert.ToDateTime(model.date + " " + "00:00:00").AddSeconds(model.FileBeginSec);
                    var endTime = Convert.ToDateTime(model.date + " " + "00:00:00").AddSeconds(model.FileEndSec);
                    ((SetPlayBackWindowViewModel)win.DataContext).DtTimeBegin = startTime;
                    ((SetPlayBackWindowViewModel)win.DataContext).DtTimeEnd = endTime;

                    win.ShowDialog();
                    RecordPlaySetObj_1078 recPlaySet = new RecordPlaySetObj_1078();
                    recPlaySet.StartTime = startTime;
                    recPlaySet.EndTime = endTime;

                    // If the dialog was not confirmed, the method returns and nothing is played.
                    if (((SetPlayBackWindowViewModel)win.DataContext).CurrDialogResult == DialogResult.OK)
                    {
                        recPlaySet.StartTime = ((SetPlayBackWindowViewModel)win.DataContext).DtTimeBegin;
                        recPlaySet.EndTime = ((SetPlayBackWindowViewModel)win.DataContext).DtTimeEnd;
                        // StartSec and EndSec are offsets from the file start. For a file of
                        // 36000–39600 with 36600–37200 chosen, StartSec is 600 and EndSec is
                        // min(600, 600) + 600 = 1200.
                        gpsDatFlie.uiBegintime = (uint)recPlaySet.StartTime.Hour * 3600 + (uint)recPlaySet.StartTime.Minute * 60 + (uint)recPlaySet.StartTime.Second;
                        gpsDatFlie.uiEndtime = (uint)recPlaySet.EndTime.Hour * 3600 + (uint)recPlaySet.EndTime.Minute * 60 + (uint)recPlaySet.EndTime.Second;
                        recPlaySet.StartSec = Math.Max(recPlaySet.StartTime.Hour * 3600 + recPlaySet.StartTime.Minute * 60 + recPlaySet.StartTime.Second -
                                                       (startTime.Hour * 3600 + startTime.Minute * 60 + startTime.Second), 0);
                        recPlaySet.EndSec = (int)Math.Min(recPlaySet.EndTime.Hour * 3600 + recPlaySet.EndTime.Minute * 60 + recPlaySet.EndTime.Second - gpsDatFlie.uiBegintime,
                                              gpsDatFlie.uiEndtime - gpsDatFlie.uiBegintime)
                                          + recPlaySet.StartSec;
                        // The play type and speed chosen in the dialog travel to the player with
                        // the time range.
                        recPlaySet.PlayBackType = ((SetPlayBackWindowViewModel)win.DataContext).PlayBackType;
                        recPlaySet.PlaySpeed = ((SetPlayBackWindowViewModel)win.DataContext).PlaySpeed;
                    }
                    else
                    {
                        return;
                    }
                    //发布 通道数量
                    _eventAggregator.GetEvent<NoticeChannelCountEvent>().Publish(new NoticeRecChannelCount()
                    {
                        Count = lsFile.Count,
                        FinishAction = () =>
                        {
                            // For JT devices the SendMediaSearch publish carries recPlaySet as
                            // ExtendObj and is posted to the UI thread.
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                                {
                                    Module = (int)DataEventEnum.SpecialDataType,
                                    Code = (int)ConstCode.SendMediaSearch,
                                    Obj = lsFile,
                                    ExtendObj = recPlaySet,
                                });
                            });
                        }
                    });
                }
                else
                {
                    //发布 通道数量
                    _eventAggregator.GetEvent<NoticeChannelCountEvent>().Publish(new NoticeRecChannelCount()
                    {
                        Count = lsFile.Count,
                        FinishAction = () =>
                        {
                            // Other devices publish the file list without a time range, on
                            // whatever thread calls FinishAction.
                            _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                            {
                                Module = (int)DataEventEnum.SpecialDataType,
                                Code = (int)ConstCode.SendMediaSearch,
                                Obj = lsFile,
                            });
                        }
                    });
                }
            }
            else if (_fileType == Gn6466CTable.PICTURE_FILE_TYPE)
            {
                // 图片
                this.ShowPopup(PopupWindowType.Message, ResourceHelper.FindKey("VideoSysTip"), ResourceHelper.FindKey("RecordRImgPlay"));
            }
            else if (_fileType == Gn6466CTable.LOGINFO_FILE_TYPE)
            {
                // 日志文件
                this.ShowPopup(PopupWindowType.Message, ResourceHelper.FindKey("VideoSysTip"), ResourceHelper.FindKey("RecordRLogPlay"));
            }
        }

        /// <summary>
        /// 远程回放
        /// </summary>
        /// <param name="model"></param>
        private void RemotePlay(VideoFileModel model, bool isSingleFile = false)
        {
            // Old-struct counterpart of RemoteDatPlay. In multi mode it also keeps only channels
            // stored in the same directory as the clicked file.
            if (model.Chnanel < 0)
            {
                model.Chnanel = 0;
            }
            // Null when the file name has no directory part; the directory filter below is then
            // skipped.
            var directoryName = Path.GetDirectoryName(model.FileName)?.Trim();
            if (isLoaclSearch)
            {
                model.DownType = ResourceHelper.FindKey("RecordLVideo");
                model.FilePath = model.FileName;
                OpenFile(model);
                return;
            }
            if (_fileType == Gn6466CTable.MEDIA_FILE_TYPE)
            {
                var fileName = model.FileName;
                if (fileName.ToLower().EndsWith(".wav"))
                {
                    this.ShowTip(ResourceHelper.FindKey("RecordWavNeedDownLoadPlay"));
                    return;
                }
                GPSFile_S gpsFile = (GPSFile_S)model.GpSFile;
                List<GPSFile_S> lsFile = new List<GPSFile_S>();

                foreach (VideoFileModel item in ObcVFile)
                {
                    //单视频回放
                    if (isSingleFile)
                    {
                        if (!HasRightsViewPrivacyChannels(GetCurrDevice(model.DevIDNO), model.Chnanel))
                        {
                            this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                            return;
                        }
                        lsFile.Add(gpsFile);
                        break;
                    }
                    GPSFile_S temGpsFile = (GPSFile_S)item.GpSFile;
                    // A match needs the same device, date and begin second.
                    if (temGpsFile.szDevIDNO.BytesToString(Encoding.UTF8) == gpsFile.szDevIDNO.BytesToString(Encoding.UTF8)
                       && temGpsFile.nYear == gpsFile.nYear && temGpsFile.nMonth == gpsFile.nMonth && temGpsFile.nDay == gpsFile.nDay
                       && temGpsFile.uiBegintime == gpsFile.uiBegintime)
                    {
                        if (!string.IsNullOrEmpty(directoryName))
                        {
                            var channelRoute = Path.GetDirectoryName(item.FileName)?.Trim();
                            // For example, a clicked file under one directory excludes channels
                            // whose files lie under another, even when their time and date match.
                            if (directoryName != channelRoute)
                            {
                                continue;
                            }
                        }
                        if (!lsFile.Contains(temGpsFile) && HasRightsViewPrivacyChannels(GetCurrDevice(model.DevIDNO), item.Chnanel))
                        {
                            lsFile.Add(temGpsFile);
                        }
                    }
                }

                if (!isSingleFile && lsFile.Count == 0)
                {
                    this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                    return;
                }


                var devId = gpsFile.szDevIDNO.BytesToString(Encoding.UTF8);
                var dev = GetCurrDevice(devId);

                _eventAggregator.GetEvent<RecordSelectWindowEvent>().Publish(fileName);

                if (CommonHelper.IsJtDev(dev.DevType))
                {
                    CommonHelper.IsOnwerMap = false;
                    var win = new NewClientWpf.Modules.RecordMonitor.Window.SetPlayBackWindow();
                    // Same range dialog as the dat version. Here the begin and end seconds are int
                    // fields, so no uint casts are needed.
                    var startTime = Convert.ToDateTime(model.date + " " + "00:00:00").AddSeconds(model.FileBeginSec);
                    var endTime = Convert.ToDateTime(model.date + " " + "00:00:00").AddSeconds(model.FileEndSec);
                    ((SetPlayBackWindowViewModel)win.DataContext).DtTimeBegin = startTime;
                    ((SetPlayBackWindowViewModel)win.DataContext).DtTimeEnd = endTime;

                    win.ShowDialog();
                    RecordPlaySetObj_1078 recPlaySet = new RecordPlaySetObj_1078();
                    recPlaySet.StartTime = startTime;
                    recPlaySet.EndTime = endTime;

                    if (((SetPlayBackWindowViewModel)win.DataContext).CurrDialogResult == DialogResult.OK)
                    {
                        recPlaySet.StartTime = ((SetPlayBackWindowViewModel)win.DataContext).DtTimeBegin;
                        recPlaySet.EndTime = ((SetPlayBackWindowViewModel)win.DataContext).DtTimeEnd;
                        gpsFile.uiBegintime = recPlaySet.StartTime.Hour * 3600 + recPlaySet.StartTime.Minute * 60 + recPlaySet.StartTime.Second;
                        gpsFile.uiEndtime = recPlaySet.EndTime.Hour * 3600 + recPlaySet.EndTime.Minute * 60 + recPlaySet.EndTime.Second;
                        recPlaySet.StartSec = Math.Max(recPlaySet.StartTime.Hour * 3600 + recPlaySet.StartTime.Minute * 60 + recPlaySet.StartTime.Second -
                                                       (startTime.Hour * 3600 + startTime.Minute * 60 + startTime.Second), 0);
                        // As in the dat version, EndSec is the chosen length plus StartSec, both
                        // measured from the file start.
                        recPlaySet.EndSec = Math.Min((recPlaySet.EndTime.Hour * 3600 + recPlaySet.EndTime.Minute * 60 + recPlaySet.EndTime.Second) - gpsFile.uiBegintime,
                                              gpsFile.uiEndtime - gpsFile.uiBegintime)
                                          + recPlaySet.StartSec;
                        recPlaySet.PlayBackType = ((SetPlayBackWindowViewModel)win.DataContext).PlayBackType;
                        recPlaySet.PlaySpeed = ((SetPlayBackWindowViewModel)win.DataContext).PlaySpeed;
                    }
                    else
                    {
                        return;
                    }

                    //发布 通道数量
                    _eventAggregator.GetEvent<NoticeChannelCountEvent>().Publish(new NoticeRecChannelCount()
                    {
                        Count = lsFile.Count,
                        FinishAction = () =>
                        {
                            DispatcherHelper.CheckBeginInvokeOnUI(() =>
                            {
                                _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                                {
                                    Module = (int)DataEventEnum.SpecialDataType,
                                    Code = (int)ConstCode.SendMediaSearch,
                                    Obj = lsFile,
                                    ExtendObj = recPlaySet,
                                });
                            });
                        }
                    });
                }
                else
                {
                    //发布 通道数量
                    _eventAggregator.GetEvent<NoticeChannelCountEvent>().Publish(new NoticeRecChannelCount()
                    {
                        Count = lsFile.Count,
                        FinishAction = () =>
                        {
                            _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                            {
                                Module = (int)DataEventEnum.SpecialDataType,
                                Code = (int)ConstCode.SendMediaSearch,
                                Obj = lsFile,
                            });
                        }
                    });

                }
            }
            else if (_fileType == Gn6466CTable.PICTURE_FILE_TYPE)
            {
                // 图片
                this.ShowPopup(PopupWindowType.Message, ResourceHelper.FindKey("VideoSysTip"), ResourceHelper.FindKey("RecordRImgPlay"));
            }
            else if (_fileType == Gn6466CTable.LOGINFO_FILE_TYPE)
            {
                // 日志文件
                this.ShowPopup(PopupWindowType.Message, ResourceHelper.FindKey("VideoSysTip"), ResourceHelper.FindKey("RecordRLogPlay"));
            }
        }

        #region 接收录像搜索结果回调
        /// <summary> 录像查询结果后，发送给服务器下载的是文件的指针
        /// 所以本地下载文件时的信息从指针附带的信息里取，而不是vm.GpSFile
        /// 预录前的通知警情，修改了返回格式,但不影响下载回放功能 </summary>
        private void DataEvent(DataObj data)
        {
            // Handles only RecordSearchResult messages: it records the file type and adjusts the
            // column visibility, marks local-disk results, then clears and refills the list on the
            // UI thread through ShowFiles.
            var localDisk = ResourceHelper.FindKey("RecordLLocalDisk");

            if (data.Module == (int)DataEventEnum.NormalDataType && data.Code == (int)ConstCode.RecordSearchResult)
            {
                // Reset for every result set; the loop below sets the flag again if any file comes
                // from the local disk.
                isLoaclSearch = false;
                _fileType = data.CodeValue;
                var temVFile = data.Obj as ObservableCollection<VideoFileModel>;
                AlarmTypeVisual = Visibility.Collapsed;//隐藏列表警情列
                // Log results hide the file-type and disk columns and copy each date into the time
                // column.
                if (_fileType == Gn6466CTable.LOGINFO_FILE_TYPE)
                {
                    FileTypeVisual = Visibility.Collapsed;
                    DiskTypeVisual = Visibility.Collapsed;
                    if (temVFile != null && temVFile.Count > 0)
                    {
                        foreach (var item in temVFile)
                        {
                            item.time = item.date;
                        }
                    }
                }
                else
                {
                    FileTypeVisual = Visibility.Visible;
                }

                foreach (VideoFileModel item in temVFile)
                {

                    // Local results get the normal file-type label and can be opened at once.
                    if (item.Location == localDisk)
                    {
                        isLoaclSearch = true;
                        item.FileType = ResourceHelper.FindKey("RecordLNomal");
                        item.OpenRecordVisual = true;
                    }
                }
                // Clearing and refilling are posted together, so the UI never shows an empty list
                // followed by a partial one.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    //清除列表
                    ObcVFile.Clear();
                    ShowFiles(temVFile);
                });
            }
        }

        /// <summary> 清除显示的数据 </summary>
        private void ClearData()
        {
            // Empties the result list and calls OnInit, both on the UI thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                //清除列表
                ObcVFile.Clear();
                OnInit?.Invoke();
            });
        }
        #endregion

        /// <summary>
        /// Rewrites known extensions to match the requested format. Replace acts on every
        /// occurrence in the string, not only at the end; if both flags are set, AVI wins because
        /// it runs last, so a.dat becomes a.mp4 and then a.avi.
        /// </summary>
        string ForMatAVi_MP4(string filePath, bool isMp4, bool isAvi)
        {

            //自动转码 下载成MP4格式
            if (isMp4)
            {
                filePath = filePath.Replace(".grec", ".mp4");
                filePath = filePath.Replace(".avi", ".mp4");
                filePath = filePath.Replace(".dat", ".mp4");
            }
            //自动转码 下载成AVI格式
            if (isAvi)
            {
                filePath = filePath.Replace(".grec", ".avi");
                filePath = filePath.Replace(".mp4", ".avi");
                filePath = filePath.Replace(".dat", ".avi");
            }
            return filePath;
        }

        /// <summary>
        /// Publishes a popup request. The confirm and deny commands matter only when yesOrNo asks
        /// the user to choose.
        /// </summary>
        void ShowPopup(int windowType, string title, string message, bool yesOrNo = false, ICommand confirmCommand = null, ICommand denyCommand = null)
        {
            _eventAggregator.GetEvent<ShowPopupEvent>()
               .Publish(new PopupWindowModel
               {
                   WindowType = windowType,
                   Vm = new SimplePopupDialogViewModel
                   {
                       Title = title,
                       Message = message,
                       YesOrNo = yesOrNo,
                       ConfirmCommand = confirmCommand,
                       DenyCommand = denyCommand,
                   }
               });
        }

        /// <summary>
        /// Publishes a short tip message for the shell to show.
        /// </summary>
        void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(new TipWindowViewModel()
                {
                    Message = msg
                });
        }

        /// <summary>
        /// 打的本地录像文件（新服务）
        /// </summary>
        /// <param name="vm"></param>
        private void OpenFile(VideoFileModel vm)
        {
            // Opens a local file by its type. Audio goes to the media view; video goes to the
            // first installed external player found in the registry, then a second one, then the
            // shell for .avi; pictures go to the media view and logs to Notepad.
            var videofile = vm;
            try
            {
                if (videofile == null)
                {
                    return;
                }

                // The extension decides the type: .jpg, .bmp and .png are pictures, and the listed
                // text and archive types or a name without a dot count as log files. Any other
                // file keeps its current DownTypeInt.
                var fName = videofile.FileName?.ToLower();
                if ((fName?.EndsWith(".jpg") == true)
                    || (fName?.EndsWith(".bmp") == true)
                    || (fName?.EndsWith(".png") == true)
                    )
                {
                    videofile.DownTypeInt = Gn6466CTable.PICTURE_FILE_TYPE;
                }
                else if ((fName?.EndsWith(".json") == true) || (fName?.EndsWith(".txt") == true)
                                                            || (fName?.EndsWith(".rar") == true) || (fName?.EndsWith(".xml") == true)
                                                            || (fName?.EndsWith(".nmea") == true) || (fName?.EndsWith(".bak") == true)
                                                            || !fName.Contains("."))
                {
                    videofile.DownTypeInt = Gn6466CTable.LOGINFO_FILE_TYPE;
                }

                // The .wav test is part of the condition because audio can arrive with a media
                // type or without one.
                if (videofile.DownTypeInt == Gn6466CTable.MEDIA_FILE_TYPE || fName.EndsWith(".wav"))
                {
                    if (fName.EndsWith(".wav"))
                    {
                        var msg = new MediaViewModel { MediaType = MediaType.Music };
                        msg.Title = Path.GetFileName(videofile.FilePath);
                        msg.UrlSource = videofile.FilePath;
                        _eventAggregator.GetEvent<ShowMediaViewEvent>().Publish(msg);
                        return;
                    }
                    // Video files from private channels open only for users who pass the privacy
                    // check.
                    if (!HasRightsViewPrivacyChannels(GetCurrDevice(vm.DevIDNO), vm.Chnanel))
                    {
                        this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                        return;
                    }
                    // On 64-bit Windows the uninstall entry of a 32-bit installer is stored under
                    // Wow6432Node, so the lookup key depends on the OS bitness.
                    string kname = @"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{C60D1D93-DC72-4C6D-9B2C-AB50A5CF9886}_is1";
                    if (Environment.Is64BitOperatingSystem)
                        kname = @"SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{C60D1D93-DC72-4C6D-9B2C-AB50A5CF9886}_is1";
                    string keyValue = "Inno Setup: App Path";
                    // The executable is looked for in the installation folder taken from the
                    // registry entry. FilePath is preferred over FileName when choosing what to
                    // open.
                    string pName = RegistryHelper.GetRegistryData(Registry.LocalMachine, kname, keyValue) + @"\\MDVRPlayer.exe";
                    if (pName != null && File.Exists(pName))
                    {

                        if (!string.IsNullOrEmpty(videofile.FilePath) && File.Exists(videofile.FilePath))
                        {
                            Process.Start(pName, videofile.FilePath);
                        }
                        else if (!string.IsNullOrEmpty(videofile.FileName) && File.Exists(videofile.FileName))
                        {
                            Process.Start(pName, videofile.FileName);
                        }

                    }
                    else
                    {
                        // If the first player is missing, the same kind of registry lookup is
                        // tried for a second player.
                        string kname2 = @"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{DB3CE4E1-2081-FA39-6EA3-11CD38890870}_is1";
                        if (Environment.Is64BitOperatingSystem)
                            kname2 = @"SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{DB3CE4E1-2081-FA39-6EA3-11CD38890870}_is1";
                        string keyValue2 = "Inno Setup: App Path";
                        var path = RegistryHelper.GetRegistryData(Registry.LocalMachine, kname2, keyValue2);
                        string pName2 = path + @"\\IVMSPlayer.exe";
                        if (File.Exists(pName2))
                        {
                            Process.Start(pName2, videofile.FilePath);
                        }
                        else
                        {
                            // Without any player, only .avi is handed to the shell's default
                            // program; other video files produce the NoAnalysisSoft tip.
                            if (fName.EndsWith(".avi"))
                            {
                                Process.Start(videofile.FilePath);
                                return;
                            }
                            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                            {
                                Message = ResourceHelper.FindKey("NoAnalysisSoft")
                            });
                        }
                    }
                }
                else if (videofile.DownTypeInt == Gn6466CTable.PICTURE_FILE_TYPE)
                {
                    // Pictures open only if the downloaded file exists. The type is always Picture
                    // here, because this branch is entered only for the picture type.
                    if (System.IO.File.Exists(videofile.FilePath))
                    {
                        var file = Path.GetFileName(videofile.FilePath);
                        var type = videofile.DownTypeInt == Gn6466CTable.MEDIA_FILE_TYPE ? MediaType.Video : MediaType.Picture;
                        _eventAggregator.GetEvent<ShowMediaViewEvent>()
                            .Publish(new MediaViewModel
                            {
                                Title = file,
                                UrlSource = videofile.FilePath,
                                MediaType = type,
                            });
                    }
                }
                else if (videofile.DownTypeInt == Gn6466CTable.LOGINFO_FILE_TYPE)
                {
                    Process.Start(@"notepad.exe", videofile.FilePath);
                }
            }
            catch (Exception ex)
            {
                // Any failure above falls back to opening FilePath, or failing that FileName, with
                // the shell's default program, and logs the error.
                if (videofile != null && File.Exists(videofile.FilePath))
                {
                    Process.Start(videofile.FilePath);
                    return;
                }
                if (videofile != null && File.Exists(videofile.FileName))
                {
                    Process.Start(videofile.FileName);
                }
                CommonHelper.LogDebug("Open File Exception:" + ex.Message);
            }
        }

        #region 辅助方法
        /// <summary>
        /// Returns the localized label for the picture, media and log types, and an empty string
        /// for any other value.
        /// </summary>
        string GetFileTypeString(int fileType)
        {
            string str = string.Empty;

            switch (fileType)
            {
                case Gn6466CTable.PICTURE_FILE_TYPE:
                    str = ResourceHelper.FindKey("RecordLPicture");
                    break;
                case Gn6466CTable.MEDIA_FILE_TYPE:
                    str = ResourceHelper.FindKey("RecordLVideo");
                    break;
                case Gn6466CTable.LOGINFO_FILE_TYPE:
                    str = ResourceHelper.FindKey("RecordLLog");
                    break;
                default:
                    break;
            }
            return str;
        }

        private void AddFileFtpTask(VideoFileModel file)
        {
            _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
            {
                Module = (int)DataEventEnum.CustomAddFTPTask,
                Obj = file
            });
        }

        /// <summary>
        /// Percent-escapes characters that are not allowed in a folder name; ':' is replaced by a
        /// longer escaped sequence. "Bus/1" becomes "Bus%2F1".
        /// </summary>
        private string ReplaceChar(string str)
        {

            str = str.Replace("/", "%2F")
                      .Replace("\\", "%5C")
                      .Replace(":", "%EF%BC%9A")
                      .Replace("?", "%3F")
                      .Replace("<", "%3C")
                      .Replace(">", "%3E")
                      .Replace("|", "%7C");
            return str;
        }
        #endregion
        #region 下载录像（新服务）
        /// <summary>
        /// Shared handler for download messages. It rebuilds the file model from the native struct
        /// behind pUsr to find the queue entry by name and device, updates the speed from the
        /// interval since the last message, and changes the entry's state for each status value.
        /// </summary>
        void FunMsgGPSFile_GPSileDat(int nMsg, int nParam, IntPtr pUsr, bool isNewDat = false)
        {
            int key = (int)pUsr;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                TimeSpan subTime;
                DateTime newDate = DateTime.Now;
                subTime = new TimeSpan();
                var fileName = string.Empty;
                var devId = string.Empty;
                if (isNewDat)
                {
                    // The isNewDat flag tells which struct layout pUsr points to; the wrong layout
                    // would give a wrong name and no match.
                    VideoFileModel downFile = ModelHelper.DatToVedioFile(pUsr.IntPtrToStruct<GPSFileDat_S>());
                    fileName = downFile.FileName;
                    devId = downFile.DevIDNO;
                }
                else
                {
                    VideoFileModel downFile = ModelHelper.ToVedioFile(pUsr.IntPtrToStruct<GPSFile_S>());
                    fileName = downFile.FileName;
                    devId = downFile.DevIDNO;
                }
                // The match needs the file name and the device ID. A callback naming a.avi also
                // matches an entry queued as a.mp4.
                VideoFileModel downVedioFile = ObcDownVFile.Where(f => f.FileName.Equals(fileName) && f.DevIDNO == devId).ElementAtOrDefault(0);
                if (downVedioFile == null)
                {
                    downVedioFile = ObcDownVFile.Where(f => f.FileName.Equals(fileName.Replace(".avi", ".mp4")) && f.DevIDNO == devId).ElementAtOrDefault(0);
                }
                if (downVedioFile == null)
                {
                    return;
                }
                //每个回放句柄都存上一次回调的时间
                if (DiroldDate.Count == 0 || !DiroldDate.ContainsKey(key))
                {
                    // The first message for a key only records its time; subTime stays zero, so no
                    // speed is computed that time.
                    DateTime preDate = DateTime.Now;
                    DiroldDate.Add(key, preDate);
                }
                else
                {
                    foreach (var dic in DiroldDate)
                    {
                        if (dic.Key == key)
                        {
                            subTime = newDate - dic.Value;//计算当前时间与上次回调的时间差
                            DiroldDate[key] = DateTime.Now;//替换时间
                            break;
                        }
                    }
                }
                downVedioFile.DeleteRecordVisual = true;
                if (subTime.TotalMilliseconds != 0)
                {
                    // nParam minus the previous value, in bytes per millisecond, which is about KB
                    // per second. Going from 2,000,000 to 5,000,000 in 1500 ms gives 2000, shown
                    // as 1.95 MB/S, capped at 10. When OldParam was 0 the speed is 0.
                    int len = nParam - downVedioFile.OldParam;
                    downVedioFile.OldParam = nParam;
                    //计算下载速度
                    double downSpeedTemp = Math.Max((len == nParam ? 0 : len / subTime.TotalMilliseconds), 0);
                    if (downSpeedTemp >= 1024)
                    {
                        downVedioFile.DownSpeed = Math.Min(Math.Round(downSpeedTemp * 1.0 / 1024, 2), 10) + "MB/S";
                    }
                    else if (downVedioFile.GpSFile.GetType() != typeof(GPSFileDat_S))
                    {
                        downVedioFile.DownSpeed = Math.Round(downSpeedTemp, 0) + "KB/S";
                    }
                }
                DeviceModel currentDev = GetCurrDevice(downVedioFile.DevIDNO);
                switch ((MessageCallbackStatus)nMsg)
                {
                    //下载失败
                    case MessageCallbackStatus.DownloadFail:
                        // A failure releases the slot, offers a restart, stops the handle with the
                        // failure text and shows the device and file in a popup. The error code is
                        // kept so the retry timer can decide whether to resume.
                        downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadFail;
                        downVedioFile.StopDownloadVisual = false;
                        downVedioFile.StartDownloadVisual = true;
                        downVedioFile.DeleteRecordVisual = true;
                        downVedioFile.DownLoadFinished = false;
                        var failMsg = ResourceHelper.FindKey("RecordRDownFail") + " (" + ErrorHelper.GetErrorString(nParam) + ")";
                        // Two error codes are labelled "stopped" instead of "failed".
                        if (nParam == (int)CodeError.NETMEDIA_ERROR_DISC_FAILED || nParam == (int)CodeError.NETMEDIA_ERROR_FILE_PLAYBACK_FLAG_ERROR)//移动硬盘  临时文件
                        {
                            failMsg = ResourceHelper.FindKey("RecordRStopDown") + " (" + ErrorHelper.GetErrorString(nParam) + ")";
                        }
                        StopDownFile(downVedioFile, msg: failMsg);

                        string message = ResourceHelper.FindKey("RecordREqName") + ":" + currentDev.VechileNo + "\n" + ResourceHelper.FindKey("RecordRFile") + ":" + downVedioFile.FilePath;
                        this.ShowPopup(PopupWindowType.RegularClose, failMsg, message); //弹出下载失败提示

                        downVedioFile.DownLoadErrorCode = nParam;
                        break;
                    // nParam is the byte count here; the percent is nParam / iLen capped at 1, for
                    // example 25 MB of 100 MB gives 25.00%.
                    case MessageCallbackStatus.DownloadStart:
                        downVedioFile.DownPercent = string.Format("{0:p2}", Math.Min(nParam * 1.0f / downVedioFile.iLen, 1));
                        downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadStart;
                        break;
                    case MessageCallbackStatus.DownloadFinish:
                        downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadFinish;
                        // isFail false stops the handle without overwriting the status text, which
                        // is set to success just below.
                        StopDownFile(downVedioFile, string.Empty, false);
                        downVedioFile.DownPercent = "100%";
                        downVedioFile.DownSpeed = "";
                        downVedioFile.Status = ResourceHelper.FindKey("RecordRDownSuc");
                        downVedioFile.DownLoadFinished = true;
                        downVedioFile.OpenRecordVisual = true;
                        downVedioFile.DeleteRecordVisual = true;
                        downVedioFile.StopDownloadVisual = false;
                        downVedioFile.StartDownloadVisual = false;
                        downVedioFile.DownLoadErrorCode = 0;

                        string mesg = ResourceHelper.FindKey("RecordREqName") + ":" + currentDev.VechileNo + "\n" + ResourceHelper.FindKey("RecordRFile") + ":" + downVedioFile.FilePath;
                        this.ShowPopup(PopupWindowType.RegularClose, ResourceHelper.FindKey("RecordRDownSuc") , mesg);

                        //下载dat文件 ，获取文件大小
                        if (downVedioFile.GpSFile.GetType() == typeof(GPSFileDat_S))
                        {
                            // Dat downloads show the real size of the file on disk, for example
                            // 52,428,800 bytes give 50 MB.
                            if (File.Exists(downVedioFile.FilePath))
                            {
                                FileInfo f = new FileInfo(downVedioFile.FilePath);
                                downVedioFile.Len =  Math.Round((f.Length*1.0 / (1024 * 1024)), 2) + "MB";
                            }
                        }

                        break;
                    case MessageCallbackStatus.DownloadProgress:
                        downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadProgress;
                        downVedioFile.DownPercent = string.Format("{0:p2}", Math.Min(nParam * 1.0f / downVedioFile.iLen, 1));
                        downVedioFile.StopDownloadVisual = true;
                        if (downVedioFile.DownHnadle != 0)
                        {
                            downVedioFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
                        }
                        break;
                    case MessageCallbackStatus.DownloadDatProgress:
                        // For dat progress nParam is already a percent. The speed comes from the
                        // growth of the file on disk, and iLen is then reused to hold the last
                        // measured size.
                        var per = string.Format("{0}%", nParam);
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {

                            if (downVedioFile.DownPercent != per)
                            {

                                if (File.Exists(downVedioFile.FilePath))
                                {

                                    var fileInfo = new FileInfo(downVedioFile.FilePath);
                                    double downSpeedTemp = (fileInfo.Length - (double)downVedioFile.iLen) / subTime.TotalMilliseconds;//计算当前文件大小减去上一次视频大小= 差值
                                    if (downSpeedTemp >= 1024)
                                    {
                                        // The MB/S figure here is capped at 30 instead of 10.
                                        downVedioFile.DownSpeed = Math.Min(Math.Round(downSpeedTemp * 1.0 / 1024, 2), 30) + "MB/S";
                                    }
                                    else
                                    {
                                        downVedioFile.DownSpeed = Math.Round(downSpeedTemp, 0) + "KB/S";
                                    }
                                    downVedioFile.iLen = (int)fileInfo.Length;
                                    downVedioFile.Len = Math.Round(fileInfo.Length * 1.0 / (1024 * 1024), 2) + "MB";

                                }
                            }
                            downVedioFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
                            downVedioFile.DownPercent = per;
                        });
                        // At 100 percent the entry is marked finished and the method returns; the
                        // success popup and the button changes of the DownloadFinish case are not
                        // applied.
                        if (nParam >=100)
                        {
                            downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadFinish;
                            return;
                        }
                        downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadProgress;
                        break;
                    case MessageCallbackStatus.DownloadDatGenerate:
                        // Shows the generation percent with its localized label and keeps the
                        // entry in the progress state, so it still holds a slot.
                        var gPer = string.Format("{0}:{1}%",ResourceHelper.FindKey("RecordGenerate") ,nParam);
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            downVedioFile.DownPercent = gPer;
                            downVedioFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
                        });
                        downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadProgress;
                            break;
                    default:
                        break;
                }
            });
        }
        /// <summary>
        /// Callback for old-struct downloads; it passes isNewDat false, so pUsr is read as
        /// GPSFile_S.
        /// </summary>
        public void FUNMsgCBTwo(int nMsg, int nParam, IntPtr pUsr)
        {
            FunMsgGPSFile_GPSileDat(nMsg, nParam, pUsr);
        }
        /// <summary>
        /// Passes isNewDat true, so pUsr is read as GPSFileDat_S.
        /// </summary>
        public void FUNMsgCBTwo_Dat(int nMsg, int nParam, IntPtr pUsr)//旧Dat
        {
            FunMsgGPSFile_GPSileDat(nMsg, nParam, pUsr, true);
        }
        /// <summary>
        /// 停止下载录像
        /// </summary>
        /// <param name="file">视频文件对象</param>
        /// <param name="msg">提示信息：为空显示已停止</param>
        public void StopDownFile(VideoFileModel model, string msg, bool isFail = true)
        {
            // Does nothing unless the entry has a file-download handle. The buttons change at
            // once; stopping, closing and clearing the handle happen on a background task, and the
            // status update then runs synchronously on the UI thread.
            if (model != null)
            {
                if (model.DownHnadle != 0)
                {
                    model.StopDownloadVisual = false;
                    model.StartDownloadVisual = true;
                    Task.Run(() =>
                    {
                        mediaService.DFStopDownFile(model.DownHnadle);
                        mediaService.DFCloseDownFile(model.DownHnadle);
                        model.DownHnadle = 0;

                        DispatcherHelper.UIDispatcher.Invoke(() =>
                        {
                            // isFail really means "write msg as the status": the finish callback
                            // passes false so its success text stays.
                            if (isFail)
                            {
                                model.Status = msg;
                                model.DownSpeed = string.Empty;

                            }
                            model.DeleteRecordVisual = true;

                        });
                    });
                }
            }
        }

        /// <summary>
        /// Queues and starts a range download. It clones the row under a new name and path,
        /// estimates the size, replaces any queued entry with the same name, waits if every slot is
        /// busy, and otherwise opens a handle and starts it. Each struct type gets its own branch.
        /// </summary>
        public void StartDown(VideoFileModel model, int beginTime, int endTime, string fileName, bool isIplay = false)
        {
            // A denied row is dropped silently when several rows are checked, so a multi-channel
            // request can go on with the allowed channels.
            if (!HasRightsViewPrivacyChannels(GetCurrDevice(model.DevIDNO), model.Chnanel))
            {
                if (ObcVFile.ToList().FindAll(x => x.IsChecked).Count <= 1)
                {
                    this.ShowTip(ResourceHelper.FindKey("UsrHasNoRights"));
                }
                return;
            }
            if (model.GpSFile.GetType() == typeof(GPSFile_S))
            {
                var gpsFile = (GPSFile_S)model.GpSFile;
                //文件结构体
                VideoFileModel downVideoFile = new VideoFileModel();
                // The queued entry is a new object; the search row keeps its own state apart from
                // the waiting status set below.
                downVideoFile.MemberClone(model);
                downVideoFile.FileName = fileName;
                downVideoFile.IsFulldownload = false;
                DeviceModel device = GetCurrDevice(model.DevIDNO);
                downVideoFile.LicensePlate = device.DevName;
                // Example path: root\Bus 1(1001)\date\name.avi. Only the file name part of
                // fileName is used.
                string downPath = Path.Combine(_strRecordDownPath ?? "", device.DevName + "(" + device.DevID + ")\\" + downVideoFile.date + "\\" + Path.GetFileName(fileName));
                downVideoFile.DownBeginTime = beginTime;
                downVideoFile.DownEndTime = endTime;
                // When the channel index has no configured name, a 1-based label is used, for
                // example index 4 with four names gives CH5.
                if (downVideoFile.Chnanel >= device.Channels.Length)
                {
                    downVideoFile.ChnanelName = "CH" + (downVideoFile.Chnanel + 1);
                }
                else
                {
                    downVideoFile.ChnanelName = device.Channels[downVideoFile.Chnanel];
                }
                IntPtr intPtr = CommonHelper.GetStructPtr<GPSFile_S>(gpsFile);
                downVideoFile.DownType = ResourceHelper.FindKey("RecordLVideo");
                downVideoFile.DownTypeInt = Gn6466CTable.MEDIA_FILE_TYPE;
                downVideoFile.FilePath = Path.GetFullPath(downPath);
                var filePath = Path.GetDirectoryName(downPath);
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }
                downVideoFile.DownSeconds = endTime - beginTime;//下载段时间有多长
                downVideoFile.endSecond = endTime;//结束时间
                //计算要下载文件的大小      
                //C# 如果两个int类型相除，得到的结果是向下取整的int类型结果(直接丢弃小数部分)，无法达到四舍五入的目的
                double tempLen = downVideoFile.iLen * (downVideoFile.DownSeconds / (float)downVideoFile.AllSeconds) / (1024 * 1024);
                // The estimate scales the whole file size by the share of seconds taken:
                // 1,073,741,824 bytes × 900/3600 ÷ 1 MiB = 256 MB. Estimates above 2048 MB are
                // refused before queueing.
                if (tempLen > 2048)
                {
                    this.ShowTip(ResourceHelper.FindKey("RecordSingleFileNotGreaterThan2G"));
                    return;
                }
                // The duplicate check uses name and device, but the replacement removes the first
                // entry with that name from any device.
                if (!ObcDownVFile.Any(f => f.FileName.Equals(downVideoFile.FileName) && f.DevIDNO == downVideoFile.DevIDNO))
                {
                    ObcDownVFile.Add(downVideoFile);
                }
                else
                {
                    ObcDownVFile.Remove(ObcDownVFile.Where(f => f.FileName.Equals(downVideoFile.FileName)).ElementAtOrDefault(0));
                    ObcDownVFile.Add(downVideoFile);
                }
                downVideoFile.Len = string.Format("{0:f2}MB", tempLen);
                // The expected byte count of the range, rounded, for example 268,435,456 in the
                // 256 MB case.
                downVideoFile.iDownLoadLen = Convert.ToInt32(Math.Round(downVideoFile.iLen * (downVideoFile.DownSeconds * 1.0 / downVideoFile.AllSeconds)));

                //progress有数据了 就更改下载状态与进度条的进度
                DateTime updateTime = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay);
                TimeSpan beg = new TimeSpan(0, 0, beginTime);
                TimeSpan end = new TimeSpan(0, 0, endTime);
                // Shown as yyyy-MM-dd plus the clock range, for example 10:10:00-10:20:00.
                downVideoFile.time = $"{updateTime.ToString("yyyy-MM-dd")} {beg}-{end}";
                if (ObcDownVFile.Count > 0)
                {
                    var runningDownCount = this.ObcDownVFile.ToList().FindAll
                        (x =>
                            x.iStatus == (int)MessageCallbackStatus.DownloadStart ||
                            x.iStatus == (int)MessageCallbackStatus.DownloadProgress)?.Count;
                    // When all slots are busy, the new entry and the source row are both marked
                    // waiting; the queue timer later starts it through WaitToDownLoad.
                    if (runningDownCount >= MaxDownNumber)
                    {
                        model.iStatus = (int)MessageCallbackStatus.DownloadWait;
                        model.Status = ResourceHelper.FindKey("RecordRDownWait");
                        downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadWait;
                        downVideoFile.Status = ResourceHelper.FindKey("RecordRDownWait");
                        return;
                    }
                }

                int hPB = 0;
                if (downVideoFile.DownHnadle == 0)
                {
                    // A new playback handle is opened only when the cloned entry has none.
                    mediaService.PBOpenPlayBack(ref hPB);
                    downVideoFile.DownHnadle = hPB;
                }
                downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadStart;
                FUNRealMsgCB callBack = new FUNRealMsgCB(FUNRealMsgCB_Down);
                // The delegate is stored before it is handed to native code, so it stays reachable
                // while the handle can call it.
                LsPartialFUNRealMsgCB.Add(callBack);
                mediaService.PBSetPlayMsgCallBack(downVideoFile.DownHnadle, intPtr, callBack);
                // The start and end are offsets in milliseconds from the file start: with a file
                // start of 36000 and a range of 36600–37200 they are 600000 and 1200000.
                int ret = mediaService.PBStartDown(downVideoFile.DownHnadle, intPtr, gpsFile.nChn, (beginTime - gpsFile.uiBegintime) * 1000, (endTime - gpsFile.uiBegintime) * 1000,isIplay, downPath, true);
                if (ret != 0)

                {
                    // On a failed start the handle is closed and cleared. The queue entry added
                    // above stays in ObcDownVFile, marked failed so it holds no download slot.
                    mediaService.PBClosePlayback(downVideoFile.DownHnadle);
                    downVideoFile.DownHnadle = 0;
                    downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadFail;
                    downVideoFile.DownLoadErrorCode = ret;
                    downVideoFile.Status = ResourceHelper.FindKey("RecordRDownFail") + " (" + ErrorHelper.GetErrorString(ret) + ")";
                    downVideoFile.StartDownloadVisual = true;
                    downVideoFile.StopDownloadVisual = false;
                    return;
                }
                downVideoFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
                // Registered only after a successful start, so FUNRealMsgCB_Down can find the
                // entry from pUsr.
                dicIntp_Video.Add(intPtr, downVideoFile);
            }
            else if (model.GpSFile.GetType() == typeof(GPSFileDat_S))
            {
                // Dat files take this range-download path when the TSG_daltario custom type is
                // configured or DownRecToGrec is on. Otherwise the branch below downloads with the
                // dat struct itself.
                if (ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.TSG_daltario.ToString() || DeviceManager.DownRecToGrec)
                {
                    var gpsFile = (GPSFileDat_S)model.GpSFile;
                    //文件结构体
                    VideoFileModel downVideoFile = new VideoFileModel();
                    downVideoFile.MemberClone(model);
                    downVideoFile.FileName = fileName;
                    downVideoFile.IsFulldownload = false;
                    DeviceModel device = GetCurrDevice(model.DevIDNO);
                    downVideoFile.LicensePlate = device.DevName;
                    string downPath = Path.Combine(_strRecordDownPath ?? "", device.DevName + "(" + device.DevID + ")\\" + downVideoFile.date + "\\" + Path.GetFileName(fileName));
                    downVideoFile.DownBeginTime = beginTime;
                    downVideoFile.DownEndTime = endTime;
                    if (downVideoFile.Chnanel >= device.Channels.Length)
                    {
                        downVideoFile.ChnanelName = "CH" + (downVideoFile.Chnanel + 1);
                    }
                    else
                    {
                        downVideoFile.ChnanelName = device.Channels[downVideoFile.Chnanel];
                    }
                    // This branch sends a dat playback struct whose begin and end seconds are the
                    // requested range itself, not the whole file.
                    IntPtr intPtr = CommonHelper.GetStructPtr<GPSPlayBackDatSystemFile_S>(new GPSPlayBackDatSystemFile_S
                    {
                        nAudioType = 0,
                        nYear = gpsFile.nYear,
                        nMonth = gpsFile.nMonth,
                        nDay = gpsFile.nDay,
                        nBegSecond = (uint)beginTime,
                        nEndSecond = (uint)endTime,
                        szDevIDNO = gpsFile.szDevIDNO,
                        nChn = gpsFile.nChn,
                        nDiskType = gpsFile.cDiskType,
                        nDiskNum = gpsFile.cDiskNum,
                        nFileType = gpsFile.nFileType,
                        nLocation = gpsFile.nLocation,
                        nStreamType = gpsFile.streamType,
                        nSvrID = gpsFile.nSvrID,
                    });
                    downVideoFile.DownType = ResourceHelper.FindKey("RecordLVideo");
                    downVideoFile.DownTypeInt = Gn6466CTable.MEDIA_FILE_TYPE;
                    downVideoFile.FilePath = Path.GetFullPath(downPath);
                    var filePath = Path.GetDirectoryName(downPath);
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    downVideoFile.DownSeconds = endTime - beginTime;//下载段时间有多长
                    downVideoFile.endSecond = endTime;//结束时间
                    //计算要下载文件的大小      
                    //C# 如果两个int类型相除，得到的结果是向下取整的int类型结果(直接丢弃小数部分)，无法达到四舍五入的目的
                    double tempLen = downVideoFile.iLen * (downVideoFile.DownSeconds / (float)downVideoFile.AllSeconds) / (1024 * 1024);
                    if (tempLen > 2048)
                    {
                        this.ShowTip(ResourceHelper.FindKey("RecordSingleFileNotGreaterThan2G"));
                        return;
                    }
                    if (!ObcDownVFile.Any(f => f.FileName.Equals(downVideoFile.FileName) && f.DevIDNO == downVideoFile.DevIDNO))
                    {
                        ObcDownVFile.Add(downVideoFile);
                    }
                    else
                    {
                        ObcDownVFile.Remove(ObcDownVFile.Where(f => f.FileName.Equals(downVideoFile.FileName)).ElementAtOrDefault(0));
                        ObcDownVFile.Add(downVideoFile);
                    }
                    downVideoFile.Len = string.Format("{0:f2}MB", tempLen);
                    downVideoFile.iDownLoadLen = Convert.ToInt32(Math.Round(downVideoFile.iLen * (downVideoFile.DownSeconds * 1.0 / downVideoFile.AllSeconds)));

                    //progress有数据了 就更改下载状态与进度条的进度
                    DateTime updateTime = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay);
                    TimeSpan beg = new TimeSpan(0, 0, beginTime);
                    TimeSpan end = new TimeSpan(0, 0, endTime);
                    downVideoFile.time = $"{updateTime.ToString("yyyy-MM-dd")} {beg}-{end}";
                    if (ObcDownVFile.Count > 0)
                    {
                        var runningDownCount = this.ObcDownVFile.ToList().FindAll
                           (x =>
                               x.iStatus == (int)MessageCallbackStatus.DownloadStart ||
                               x.iStatus == (int)MessageCallbackStatus.DownloadProgress)?.Count;
                        if (runningDownCount >= MaxDownNumber)
                        {
                            model.iStatus = (int)MessageCallbackStatus.DownloadWait;
                            model.Status = ResourceHelper.FindKey("RecordRDownWait");
                            downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadWait;
                            downVideoFile.Status = ResourceHelper.FindKey("RecordRDownWait");
                            return;
                        }
                    }

                    int hPB = 0;
                    if (downVideoFile.DownHnadle == 0)
                    {
                        mediaService.PBOpenPlayBack(ref hPB);
                        downVideoFile.DownHnadle = hPB;
                    }
                    downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadStart;
                    FUNRealMsgCB callBack = new FUNRealMsgCB(FUNRealMsgCB_Down);
                    LsPartialFUNRealMsgCB.Add(callBack);
                    mediaService.PBSetPlayMsgCallBack(downVideoFile.DownHnadle, intPtr, callBack);
                    // The play type is set to dat playback from the storage server before the
                    // download starts.
                    MediaNetLIB.NETMEDIA_PBSetPlayType(downVideoFile.DownHnadle, (int)GPSPlayTpyeEnum.StoreServerDatPlayBack);
                    // Unlike the other two branches, the times here are absolute seconds of the
                    // day times 1000, not offsets from the file start.
                    int ret = mediaService.PBStartDownDat(downVideoFile.DownHnadle, intPtr, gpsFile.nChn, (beginTime) * 1000,(endTime) * 1000, isIplay, downPath, true);
                    if (ret != 0)
                    {
                        mediaService.PBClosePlayback(downVideoFile.DownHnadle);
                        downVideoFile.DownHnadle = 0;
                        downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadFail;
                        downVideoFile.DownLoadErrorCode = ret;
                        downVideoFile.Status = ResourceHelper.FindKey("RecordRDownFail") + " (" + ErrorHelper.GetErrorString(ret) + ")";
                        downVideoFile.StartDownloadVisual = true;
                        downVideoFile.StopDownloadVisual = false;
                        return;
                    }
                    downVideoFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
                    dicIntp_Video.Add(intPtr, downVideoFile);

                }
                else
                {
                    //文件结构体
                    GPSFileDat_S gpsFile = (GPSFileDat_S)model.GpSFile;
                    // Plain dat branch: it sends the search struct itself and, like the old-struct
                    // branch, uses offsets from the file's begin second.
                    VideoFileModel downVideoFile = new VideoFileModel();
                    downVideoFile.MemberClone(model);
                    downVideoFile.FileName = fileName;
                    downVideoFile.IsFulldownload = false;
                    DeviceModel device = GetCurrDevice(model.DevIDNO);
                    downVideoFile.LicensePlate = device.DevName;
                    string downPath = Path.Combine(_strRecordDownPath ?? "", device.DevName + "(" + device.DevID + ")\\" + downVideoFile.date + "\\" + Path.GetFileName(fileName));
                    downVideoFile.DownBeginTime = beginTime;
                    downVideoFile.DownEndTime = endTime;
                    if (downVideoFile.Chnanel >= device.Channels.Length)
                    {
                        downVideoFile.ChnanelName = "CH" + (downVideoFile.Chnanel + 1);
                    }
                    else
                    {
                        downVideoFile.ChnanelName = device.Channels[downVideoFile.Chnanel];
                    }
                    IntPtr intPtr = CommonHelper.GetStructPtr<GPSFileDat_S>(gpsFile);
                    downVideoFile.DownType = ResourceHelper.FindKey("RecordLVideo");
                    downVideoFile.DownTypeInt = Gn6466CTable.MEDIA_FILE_TYPE;
                    downVideoFile.FilePath = Path.GetFullPath(downPath);
                    var filePath = Path.GetDirectoryName(downPath);
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    downVideoFile.DownSeconds = endTime - beginTime;//下载段时间有多长
                    downVideoFile.endSecond = endTime;//结束时间
                    //计算要下载文件的大小      
                    //C# 如果两个int类型相除，得到的结果是向下取整的int类型结果(直接丢弃小数部分)，无法达到四舍五入的目的
                    double tempLen = downVideoFile.iLen * (downVideoFile.DownSeconds / (float)downVideoFile.AllSeconds) / (1024 * 1024);
                    if (tempLen > 2048)
                    {
                        this.ShowTip(ResourceHelper.FindKey("RecordSingleFileNotGreaterThan2G"));
                        return;
                    }
                    if (!ObcDownVFile.Any(f => f.FileName.Equals(downVideoFile.FileName) && f.DevIDNO == downVideoFile.DevIDNO))
                    {
                        ObcDownVFile.Add(downVideoFile);
                    }
                    else
                    {
                        ObcDownVFile.Remove(ObcDownVFile.Where(f => f.FileName.Equals(downVideoFile.FileName)).ElementAtOrDefault(0));
                        ObcDownVFile.Add(downVideoFile);
                    }
                    downVideoFile.Len = string.Format("{0:f2}MB", tempLen);
                    downVideoFile.iDownLoadLen = Convert.ToInt32(Math.Round(downVideoFile.iLen * (downVideoFile.DownSeconds * 1.0 / downVideoFile.AllSeconds)));

                    //progress有数据了 就更改下载状态与进度条的进度
                    DateTime updateTime = new DateTime(gpsFile.nYear, gpsFile.nMonth, gpsFile.nDay);
                    TimeSpan beg = new TimeSpan(0, 0, beginTime);
                    TimeSpan end = new TimeSpan(0, 0, endTime);
                    downVideoFile.time = $"{updateTime.ToString("yyyy-MM-dd")} {beg}-{end}";
                    if (ObcDownVFile.Count > 0)
                    {
                        var runningDownCount = this.ObcDownVFile.ToList().FindAll
                           (x =>
                               x.iStatus == (int)MessageCallbackStatus.DownloadStart ||
                               x.iStatus == (int)MessageCallbackStatus.DownloadProgress)?.Count;
                        if (runningDownCount >= MaxDownNumber)
                        {
                            model.iStatus = (int)MessageCallbackStatus.DownloadWait;
                            model.Status = ResourceHelper.FindKey("RecordRDownWait");
                            downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadWait;
                            downVideoFile.Status = ResourceHelper.FindKey("RecordRDownWait");
                            return;
                        }
                    }

                    int hPB = 0;
                    if (downVideoFile.DownHnadle == 0)
                    {
                        mediaService.PBOpenPlayBack(ref hPB);
                        downVideoFile.DownHnadle = hPB;
                    }
                    downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadStart;
                    FUNRealMsgCB callBack = new FUNRealMsgCB(FUNRealMsgCB_Down);
                    LsPartialFUNRealMsgCB.Add(callBack);
                    mediaService.PBSetPlayMsgCallBack(downVideoFile.DownHnadle, intPtr, callBack);
                    // The struct's begin second is cast to int before subtracting, so a range
                    // starting at 36600 in a file starting at 36000 gives 600000 ms.
                    int ret = mediaService.PBStartDown(downVideoFile.DownHnadle, intPtr, gpsFile.nChn, (beginTime - (int)gpsFile.uiBegintime) * 1000, (endTime - (int)gpsFile.uiBegintime) * 1000, isIplay, downPath, true);
                    if (ret != 0)

                    {
                        mediaService.PBClosePlayback(downVideoFile.DownHnadle);
                        downVideoFile.DownHnadle = 0;
                        downVideoFile.iStatus = (int)MessageCallbackStatus.DownloadFail;
                        downVideoFile.DownLoadErrorCode = ret;
                        downVideoFile.Status = ResourceHelper.FindKey("RecordRDownFail") + " (" + ErrorHelper.GetErrorString(ret) + ")";
                        downVideoFile.StartDownloadVisual = true;
                        downVideoFile.StopDownloadVisual = false;
                        return;
                    }
                    downVideoFile.Status = ResourceHelper.FindKey("RecordRDownlonding");
                    dicIntp_Video.Add(intPtr, downVideoFile);
                }
            }
        }
       
        /// <summary>
        /// Handles messages from range-download handles. Only the finished message changes state:
        /// it marks the entry done, closes the handle and forgets the pointer. Traffic limiting
        /// shows a tip; the other messages are only logged.
        /// </summary>
        private void FUNRealMsgCB_Down(int nMsg, IntPtr pUsr)
        {
            string tips = string.Empty;
            switch (nMsg)
            {
                case (int)NETMEDIA_FILE_PLAYBACK.NETMEDIA_FILE_PLAYBACK_FINISHED:
                    VideoFileModel downVedioFile = default(VideoFileModel);
                    // pUsr is the struct pointer registered in StartDown; an unknown pointer
                    // leaves the entry null and the method returns.
                    if (dicIntp_Video.ContainsKey(pUsr))
                    {
                        downVedioFile = dicIntp_Video[pUsr];
                    }
                    try
                    {
                        if (downVedioFile == null)
                        {
                            return;
                        }

                        DeviceModel currentDev = GetCurrDevice(downVedioFile?.DevIDNO);
                        string message = ResourceHelper.FindKey("RecordREqName") + ":" + currentDev.VechileNo + "\n" + ResourceHelper.FindKey("RecordRFile") + ":" + downVedioFile.FilePath;
                        // The UI flags and the success popup are posted to the UI thread, because
                        // this callback comes from the media library.
                        DispatcherHelper.CheckBeginInvokeOnUI(() =>
                        {
                            downVedioFile.StartDownloadVisual = false;
                            downVedioFile.StopDownloadVisual = false;
                            downVedioFile.OpenRecordVisual = true;
                            downVedioFile.DownLoadFinished = true;
                            downVedioFile.DownSpeed = string.Empty;
                            downVedioFile.Status = ResourceHelper.FindKey("RecordRDownSuc");
                            downVedioFile.iStatus = (int)MessageCallbackStatus.DownloadFinish;
                            downVedioFile.DeleteRecordVisual = true;
                            downVedioFile.DownPercent = "100%";
                            this.ShowPopup(PopupWindowType.RegularClose, ResourceHelper.FindKey("RecordRDownSuc"), message); //弹出下载成功提示

                        });
                        // Closing with isDownSuc true keeps the success status; the mapping is
                        // then removed so a later message with the same pointer finds nothing.
                        StopDown(downVedioFile, true);
                        dicIntp_Video.Remove(pUsr);
                    }
                    catch (Exception ex)
                    {
                        tips = "FUNRealMsgCB_Down " + ex.Message;
                    }
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_USER_NETWORK_TRAFFIC_LIMITED:

                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_USER_NETWORK_TRAFFIC_LIMITED";
                    // The tip text comes from the error table using the message code itself.
                    this.ShowTip(ErrorHelper.GetErrorString(nMsg)??"");
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_CNT_DUPLEX://连接视频转发服务器用于视频转发
                    tips = "";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_CNT_DS_FD://连接视频转发服务器用于视频下载
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DS_FD";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_MS_EMPTY://视频转发服务器上没有视频文件            
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_MS_EMPTY";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_CNT_MS_FD://连接到视频转发服务器失败
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_CNT_MS_FD";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_CNT_MS_SUC://连接到视频转发服务器成功
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_CNT_MS_SUC";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_CNT_DEV_FD://连接视频设备失败
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DEV_FD";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_CNT_DEV_SUC://连接视频设备成功
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_CNT_DEV_SUC";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_MS_DISCONNECT://服务器断开连接
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_MS_DISCONNECT";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_USR_FULL_ERROR://用户满
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_USR_FULL_ERROR";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_USR_ERROR://用户错误
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_USR_ERROR";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_UNKNOW://未知错误
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_UNKNOW";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_SESSION_END://会话成功结束
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_SESSION_END";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_DEV_USED://设备被占用
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_DEV_USED";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_DEV_CHN_UINOPEN:
                    tips = "";
                    break;
                case (int)NETMEDIA_DOWNLOAD_FILE_MSG.NETMEDIA_REAL_MSG_PLAY_FINISHED://回放结束
                    tips = "MediaNetLIB.NETMEDIA_REAL_MSG_PLAY_FINISHED";
                    break;
                default:
                    break;
            }
            // Only messages that set a non-empty tip are written to the debug log.
            if (!string.IsNullOrEmpty(tips))
            {
                CommonHelper.LogDebug(tips);
            }
        }

        /// <summary>
        /// 格式化下载文件名
        /// </summary>
        /// <param name="file"></param>
        /// <param name="m_uiBeginTime"></param>
        /// <param name="m_uiEndTime"></param>
        /// <returns></returns>
        private string FormatDownFilePath(GPSFile_S file, int m_uiBeginTime, int m_uiEndTime)
        {
            // Builds the standard recording file name for a channel and time range through the
            // decoder library. Begin and end are split into clock parts, for example 45296 gives
            // hour 12, minute 34, second 56.
            IntPtr pBegin = CommonHelper.GetObjPtr(new SYSTEMTIME()
            {
                wYear = (UInt16)file.nYear,
                wMonth = (UInt16)file.nMonth,
                wDay = (UInt16)file.nDay,
                wHour = (UInt16)(m_uiBeginTime / (60 * 60)),
                wMinute = (UInt16)((m_uiBeginTime % (60 * 60)) / 60),
                wSecond = (UInt16)(m_uiBeginTime % 60),
            });
            IntPtr pEnd = CommonHelper.GetObjPtr(new SYSTEMTIME()
            {
                wYear = (UInt16)file.nYear,
                wMonth = (UInt16)file.nMonth,
                wDay = (UInt16)file.nDay,
                wHour = (UInt16)(m_uiEndTime / (60 * 60)),
                wMinute = (UInt16)((m_uiEndTime % (60 * 60)) / 60),
                wSecond = (UInt16)(m_uiEndTime % 60),
            });
            // A 260-byte unmanaged buffer receives the name; it is read as an ANSI string and
            // freed before returning.
            IntPtr pName = Marshal.AllocHGlobal(260);
            IntPtr iAVDec = AvdecoderLIB.AVDEC_GetDecHandle();
            int nChnNum = file.nChn;//通道号
            AvdecoderLIB.AVDEC_MakeRecName(iAVDec, pBegin, pEnd, nChnNum, 1, pName);
            string fileName = Marshal.PtrToStringAnsi(pName);
            Marshal.FreeHGlobal(pName);
            return fileName;
        }
        /// <summary>
        /// 格式化下载文件名 dat类型
        /// </summary>
        /// <param name="file"></param>
        /// <param name="m_uiBeginTime"></param>
        /// <param name="m_uiEndTime"></param>
        /// <returns></returns>
        private string FormatDownDatFilePath(GPSFileDat_S file, int m_uiBeginTime, int m_uiEndTime)
        {
            // Same naming as FormatDownFilePath, but it reads the date and channel from a dat
            // struct.
            IntPtr pBegin = CommonHelper.GetObjPtr(new SYSTEMTIME()
            {
                wYear = (UInt16)file.nYear,
                wMonth = (UInt16)file.nMonth,
                wDay = (UInt16)file.nDay,
                wHour = (UInt16)(m_uiBeginTime / (60 * 60)),
                wMinute = (UInt16)((m_uiBeginTime % (60 * 60)) / 60),
                wSecond = (UInt16)(m_uiBeginTime % 60),
            });
            IntPtr pEnd = CommonHelper.GetObjPtr(new SYSTEMTIME()
            {
                wYear = (UInt16)file.nYear,
                wMonth = (UInt16)file.nMonth,
                wDay = (UInt16)file.nDay,
                wHour = (UInt16)(m_uiEndTime / (60 * 60)),
                wMinute = (UInt16)((m_uiEndTime % (60 * 60)) / 60),
                wSecond = (UInt16)(m_uiEndTime % 60),
            });
            IntPtr pName = Marshal.AllocHGlobal(260);
            IntPtr iAVDec = AvdecoderLIB.AVDEC_GetDecHandle();
            int nChnNum = file.nChn;//通道号
            AvdecoderLIB.AVDEC_MakeRecName(iAVDec, pBegin, pEnd, nChnNum, 1, pName);
            string fileName = Marshal.PtrToStringAnsi(pName);
            Marshal.FreeHGlobal(pName);
            return fileName;
        }
        /// <summary>
        /// 停止下载录像（dat类型）
        /// </summary>
        /// <param name="file">视频文件对象</param>
        /// <param name="isDownSuc">是否下载完成</param>
        public void StopDown(VideoFileModel file, bool isDownSuc = false)
        {
            // Stops and closes a playback handle on a background task, then posts the status
            // update: success text when isDownSuc is true, otherwise "stopped" with the start
            // button shown again.
            if (file != null && file.DownHnadle != 0)
            {
                Task.Run(() =>
                {
                    mediaService.PBStopDown(file.DownHnadle);
                    mediaService.PBClosePlayback(file.DownHnadle);
                    // Under the configured custom type, dat downloads show their real size on disk
                    // after stopping, for example 10,485,760 bytes give 10 MB.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // Under TSG_daltario, dat downloads show the real size on disk after
                        // stopping.
                        if (file.GpSFile.GetType() == typeof(GPSFileDat_S) && ConfigHelper.GetAppConfig(ConfigHelper.CustomType) == CustomFunctionType.TSG_daltario.ToString() && File.Exists(file.FilePath))
                        {
                            FileInfo f = new FileInfo(file.FilePath);
                            file.Len = Math.Round((f.Length * 1.0 / (1024 * 1024)), 2) + "MB";
                            Console.WriteLine("Len:" + file.Len);
                        }
                        if (isDownSuc)
                        {
                            file.Status = ResourceHelper.FindKey("RecordRDownSuc");
                            file.StartDownloadVisual = false;
                        }
                        else
                        {
                            file.Status = ResourceHelper.FindKey("RecordRStopDown");
                            file.StartDownloadVisual = true;
                        }
                        file.StopDownloadVisual = false;
                        file.DownSpeed = string.Empty;
                    });
                    // The handle is cleared on the background thread after the UI update has been
                    // posted, so a second stop call made before this point would reach the same
                    // handle.
                    file.DownHnadle = 0;
                });
            }
        }
        #endregion

    }
}
