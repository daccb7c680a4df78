/*
 * Searches recorded files for one device or channel and passes the results to other views through
 * the event aggregator. The user picks a device through ShowSelectDeviceEvent, then sets a day, a
 * time window and check boxes. SearchCommand runs SerchRecFile, which checks the input, turns the
 * check boxes into numeric codes and calls LocalSearch or ServerSearch. Folder searches on disk
 * finish at once. Local record searches and server searches open a handle with callbacks, fill
 * obcVFile and obcGpsFile, and publish through SearchMsg. A 30-second timer clears the busy
 * indicator if no finishing message arrives, and separate dialogs set JT options and queue FTP
 * download jobs.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using static NewClientWpf.Apis.NetApi;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.Events.PayloadEvents;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

#endregion

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    /// <summary>
    /// Exported through MEF; the importing constructor receives the aggregator and the settings
    /// service. All search state lives in instance fields, and LocalSearch and ServerSearch each
    /// clear obcVFile and obcGpsFile before filling them again.
    /// </summary>
    [Export]
    public class RecordSideBarViewModelView : ObservableBase
    {
        /// <summary>
        /// -1 stands for all channels. It is reset to -1 each time the device dialog opens and set
        /// to a channel's index only when a channel node is picked. IsMatchSearchTime and
        /// ConvertToModel both treat -1 as any channel.
        /// </summary>
        private int ChannelIndex = -1;
        /// <summary>
        /// Device id taken from the last RemoteVideoReplayEvent and handed to the device dialog as
        /// its preselected device.
        /// </summary>
        private string defSelectDev = "";

        /// <summary>
        /// Keeps each delegate handed to SFMCAddFtpTask1078 referenced for the life of this view
        /// model, so it stays alive while the service may still call it back.
        /// </summary>
        private List<FUNDownDataCB> LsFUNDownDataCBRes = new List<FUNDownDataCB>();

        private Visibility _JTPanelVisual = Visibility.Collapsed;

        private DateTime _TestDT = DateTime.Now.AddYears(1);

        /// <summary>
        /// JT search options read by ServerSearch. It starts as a default instance and is replaced
        /// by the view model that the options dialog confirms.
        /// </summary>
        private StandardOptionViewModel CurrStandardOptionViewModel = new StandardOptionViewModel(null);
        private string _devID;
        private bool _EnableChkLocal = true;
        private Visibility _JTOptionsVisual;
        private string _DevLicensePlate;
        private DateTime _dtTime;
        private DateTime _dtTimeBegin;
        private DateTime _dtTimeEnd;
        private bool _devIsCk;
        private bool _localIsCk;
        private bool _serverIsCk;
        private bool _downServerIsCk;
        private bool _recrodIsCk;
        private bool _pictureIsCk;
        private bool _logIsCk;
        private bool _generalIsCk;
        private bool _canGeneralCk = true;
        private bool _alarmIsCk;
        private bool _allIsCk;
        private string _loadingText;
        private bool _isBusy;
        private Regex _regex = new Regex(@"\(\d*\)$");
        private bool isTip;
        private ObservableCollection<GPSFile_S> obcGpsFile = new ObservableCollection<GPSFile_S>();
        private ObservableCollection<LPIRECFileInfo_S> obcGpsFileLocal = new ObservableCollection<LPIRECFileInfo_S>();
        private ObservableCollection<VedioFileModel> obcVFile = new ObservableCollection<VedioFileModel>();

        private IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;

        private DeviceModel deviceModel;

        private List<FUNSearchData> LsfUnSearchData = new List<FUNSearchData>();
        private List<FUNSearchMsgCB> LsfUNSearchMsgCB = new List<FUNSearchMsgCB>();

        IMediaNetService mediaService = ServiceLocator.Current.GetInstance<IMediaNetService>();
        /// <summary>
        /// Busy timeout. ShowBusyLoading enables it and HideBusyLoading disables it; if it fires
        /// first, Timer_Elapsed clears the busy state.
        /// </summary>
        private Timer timer;

        /// <summary>
        /// Current FTP task dialog. It is replaced on each add request and closed from
        /// SaveFtpTaskRes once the job is confirmed.
        /// </summary>
        private AddFtpTaskDevView atv;
        /// <summary>
        /// Created once and reused; OnConfirm hides it instead of closing it, so ShowDialog can be
        /// called on it again.
        /// </summary>
        private StandardOptionView stand;

        /// <summary>
        /// Handles filled by the record services through ref parameters. localHandel is stopped
        /// before reuse only when it is not 0.
        /// </summary>
        private int localHandel;
        private int searchHandel;
        /// <summary>
        /// Held in fields so the delegates passed to SFSetSearchMsgCB and SFSetSearchFileCB stay
        /// referenced after ServerSearch returns. Each new server search overwrites them.
        /// </summary>
        private FUNMsgCBTwo fUNMsgCBTwo;
        private FUNFileCB fUNFileCB;

        #region 属性

        public Visibility JTOptionsVisual
        {
            get { return _JTOptionsVisual; }
            set { Set(() => JTOptionsVisual, ref _JTOptionsVisual, value); }
        }

        public Visibility JTPanelVisual
        {
            get { return _JTPanelVisual; }
            set { Set(() => JTPanelVisual, ref _JTPanelVisual, value); }
        }


        public string DevId
        {
            get { return _devID; }
            set { Set(() => DevId, ref _devID, value); }
        }

        public string DevLicensePlate
        {
            get { return _DevLicensePlate; }
            set { Set(() => DevLicensePlate, ref _DevLicensePlate, value); }
        }

        public DateTime TestDT
        {
            get { return _TestDT; }
            set { Set(() => TestDT, ref _TestDT, value); }
        }

        public DateTime DtTime
        {
            get { return _dtTime; }
            set { Set(() => DtTime, ref _dtTime, value); }
        }

        public DateTime DtTimeBegin
        {
            get { return _dtTimeBegin; }
            set { Set(() => DtTimeBegin, ref _dtTimeBegin, value); }
        }

        public DateTime DtTimeEnd
        {
            get { return _dtTimeEnd; }
            set { Set(() => DtTimeEnd, ref _dtTimeEnd, value); }
        }

        public bool DevIsCk
        {
            get { return _devIsCk; }
            set { Set(() => DevIsCk, ref _devIsCk, value); }
        }

        public bool EnableChkLocal
        {
            get { return _EnableChkLocal; }
            set { Set(() => EnableChkLocal, ref _EnableChkLocal, value); }
        }

        public bool LocalIsCk
        {
            get { return _localIsCk; }
            set { Set(() => LocalIsCk, ref _localIsCk, value); }
        }

        public bool ServerIsCk
        {
            get { return _serverIsCk; }
            set { Set(() => ServerIsCk, ref _serverIsCk, value); }
        }

        public bool DownServerIsCk
        {
            get { return _downServerIsCk; }
            set { Set(() => DownServerIsCk, ref _downServerIsCk, value); }
        }

        public bool RecrodIsCk
        {
            get { return _recrodIsCk; }
            set
            {
                Set(() => RecrodIsCk, ref _recrodIsCk, value);
                // Checking Record switches the shared resource RecordLVideoTypeDes to the record
                // type text; unchecking changes nothing here.
                if (value)
                {
                    ResourceHelper.SetResourceByKey("RecordLVideoTypeDes", "RecordLVideoType");
                }
            }
        }

        public bool PictureIsCk
        {
            get { return _pictureIsCk; }
            set
            {
                Set(() => PictureIsCk, ref _pictureIsCk, value);
                // Pictures force the device location on through DevIsCk; unchecking Pictures
                // enables the local location check box again.
                if (value)
                {
                    DevIsCk = true;
                    ResourceHelper.SetResourceByKey("RecordLVideoTypeDes", "RecordLPictureType");
                }
                else
                {
                    EnableChkLocal = true;
                }
            }
        }

        public bool LogIsCk
        {
            get { return _logIsCk; }
            set
            {
                Set(() => LogIsCk, ref _logIsCk, value);
                // Checking Log switches RecordLVideoTypeDes to the log type text.
                if (value)
                {
                    ResourceHelper.SetResourceByKey("RecordLVideoTypeDes", "RecordLLogType");
                }
            }
        }

        public bool GeneralIsCk
        {
            get { return _generalIsCk; }
            set { Set(() => GeneralIsCk, ref _generalIsCk, value); }
        }

        public bool CanGeneralCk
        {
            get { return _canGeneralCk; }
            set { Set(() => CanGeneralCk, ref _canGeneralCk, value); }
        }

        public bool AlarmIsCk
        {
            get { return _alarmIsCk; }
            set { Set(() => AlarmIsCk, ref _alarmIsCk, value); }
        }


        public bool AllIsCk
        {
            get { return _allIsCk; }
            set { Set(() => AllIsCk, ref _allIsCk, value); }
        }

        public string LoadingText
        {
            get { return _loadingText; }
            set { Set(() => LoadingText, ref _loadingText, value); }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        #endregion 属性

        #region 命令

        public DelegateCommand SelDevCommand { get; private set; }

        public DelegateCommand SearchCommand { get; private set; }

        public DelegateCommand StandardOptionCommand { get; private set; }

        public DelegateCommand SetFtpTaskCommand { get; private set; }

        #endregion 命令

        #region MEF

        /// <summary>
        /// Stores both services before Init, because Init subscribes to events through
        /// _eventAggregator.
        /// </summary>
        [ImportingConstructor]
        public RecordSideBarViewModelView(IEventAggregator iEventAggregator, IAppSettingService appSettingService)
        {
            _eventAggregator = iEventAggregator;
            _appSettingService = appSettingService;
            Init();
        }

        /// <summary>
        /// Checks the panel, maps the check boxes to the numeric codes the search services take,
        /// and hands off to LocalSearch or ServerSearch. Each failed check publishes a popup and
        /// returns before the busy indicator or the VideoRecordSearch event is raised.
        /// </summary>
        private void SerchRecFile()
        {
            if (string.IsNullOrEmpty(DevId))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Message,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = ResourceHelper.FindKey("RecordLIDEmpty")
                    }
                });
                return;
            }
            string devId = DevId;
            // After a channel is picked, DevId reads 'deviceId(channelName)', so the part before
            // the first '(' is the device id: '123(CH1)' gives '123'.
            if (DevId.Contains("("))
            {
                devId = DevId.Split('(')[0];
            }
            deviceModel = DeviceManager.Instance.GetDevice(devId);

            // The end must be strictly later than the begin; equal times are rejected too.
            if (DtTimeEnd.CompareTo(DtTimeBegin) <= 0)
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Error,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = ResourceHelper.FindKey("RecordLTimeError")
                    }
                });
                return;
            }
            isTip = false;

            // Only the time of day is sent, as seconds since midnight, and the day comes from
            // DtTime. 08:30:15 gives 8*3600 + 30*60 + 15 = 30615, and 23:59:59 gives 86399.
            int beginSec = DtTimeBegin.Hour * 3600 + DtTimeBegin.Minute * 60 + DtTimeBegin.Second;
            int endSec = DtTimeEnd.Hour * 3600 + DtTimeEnd.Minute * 60 + DtTimeEnd.Second;

            // Stays -1 when neither General nor Alarm is checked, which is the All choice. General
            // wins if both are set.
            short recType = -1;
            if (GeneralIsCk)
            {
                recType = 0;
            }
            else if (AlarmIsCk)
            {
                recType = 1;
            }

            // Stays 1, the device, unless a location box is checked. The first checked box in the
            // order Server (2), DownServer (4), Local (5) wins.
            short locationType = 1;
            if (ServerIsCk)
            {
                locationType = 2;
            }
            else if (DownServerIsCk)
            {
                locationType = 4;
            }
            else if (LocalIsCk)
            {
                locationType = 5;
            }

            // Log (4) is tested before Record (2); anything else, Pictures included, stays 1.
            short fileType = 1;
            if (LogIsCk)
            {
                fileType = 4;
            }
            else if (RecrodIsCk)
            {
                fileType = 2;
            }

            // An unknown device blocks every search; being offline only one on the device itself.
            if (deviceModel == null || deviceModel.IOnline == 0)
            {
                if (locationType == 1 || deviceModel == null)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("RecordLOffline")
                        }
                    });
                    return;
                }
            }

            // Published with an empty payload before the search starts and before the busy
            // indicator is shown.
            _eventAggregator.GetEvent<VideoRecordSearch>().Publish("");
            ShowBusyLoading();
            // A local search does not use locationType or isJtDev; LocalSearch branches on
            // fileType instead.
            if (LocalIsCk)
            {
                LocalSearch(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day, beginSec, endSec,
                    recType, fileType);
                return;
            }
            // JT devices get the extra options from CurrStandardOptionViewModel inside
            // ServerSearch.
            bool isJtDev = CommonHelper.IsJtDev(deviceModel.DevType);
            ServerSearch(locationType, deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                beginSec, endSec, recType, fileType, isJtDev);
        }

        /// <summary>
        /// Sets the defaults and wires the commands and event subscriptions. It is called once,
        /// from the constructor.
        /// </summary>
        private void Init()
        {

            //初始化载入动画
            timer = new Timer();
            timer.Elapsed += Timer_Elapsed;
            timer.AutoReset = true;
            // 30000 ms is the longest the busy indicator stays up without a finishing message.
            // With AutoReset the timer keeps firing every 30 s until HideBusyLoading disables it.
            timer.Interval = 30000;

            DtTime = DateTime.Now;
            // The default window covers the whole current day, from 00:00:00 to 23:59:59.
            DtTimeBegin = new DateTime(DtTime.Year, DtTime.Month, DtTime.Day, 0, 0, 0);
            DtTimeEnd = new DateTime(DtTime.Year, DtTime.Month, DtTime.Day, 23, 59, 59);

            DevIsCk = true;

            // Record and All start checked with the device location, so an untouched panel
            // searches record files of every type on the device.
            RecrodIsCk = true;
            AllIsCk = true;
            SelDevCommand = new DelegateCommand(OnShowDeviceDialog);
            SearchCommand = new DelegateCommand(SerchRecFile);
            StandardOptionCommand = new DelegateCommand(SetStandardOption);
            SetFtpTaskCommand = new DelegateCommand(SetFtpTask);

            // A replay request copies its time window and device into the panel. A known device is
            // searched at once; otherwise the device fields are cleared and the device dialog
            // opens with defSelectDev preselected.
            _eventAggregator.GetEvent<RemoteVideoReplayEvent>().Subscribe((data) =>
            {
                var param = data;
                //时间
                DtTime = param.StartTime;
                DtTimeBegin = param.StartTime;
                DtTimeEnd = param.EndTime;
                defSelectDev = param.DevId;
                DeviceModel model = DeviceManager.Instance.GetDevice(param.DevId);
                if (model != null)
                {
                    //设备
                    DevId = param.DevId;
                    DevLicensePlate = model.VechileNo;
                    SerchRecFile();
                }
                else//如果设备号为空或者远程不在线，右侧面板默认打开远程设备
                {
                    DevId = string.Empty;
                    DevLicensePlate = string.Empty;
                    SelDevCommand.Execute();
                }
            });

            // Shows the JT panel only after a successful WebSocket initialization. The handler
            // runs on the UI thread, and the subscription keeps a strong reference to it.
            _eventAggregator.GetEvent<WebSocketInitializedEvent>().Subscribe(success =>
            {
                if (success)
                {
                    JTPanelVisual = Visibility.Visible;
                }
                else
                {
                    JTPanelVisual = Visibility.Collapsed;
                }
            }, ThreadOption.UIThread, true);

            // Opens a new FTP task dialog filled from the chosen video file. Its begin and end
            // come from parsing the file's string start and end times.
            _eventAggregator.GetEvent<DataEvent>().Subscribe(data => {
                if (data.Module == (int)DataEventEnum.CustomAddFTPTask)
                {
                    atv = new AddFtpTaskDevView();
                    VedioFileModel videoObj = data.Obj as VedioFileModel;
                    string sbeginTime = videoObj.StrStartTime;
                    string sEndTime = videoObj.StrEndTime;
                    AddFtpTaskDevViewMode model = atv.DataContext as AddFtpTaskDevViewMode;
                    model.BeginTime = Convert.ToDateTime(sbeginTime);
                    model.EndTime = Convert.ToDateTime(sEndTime);
                    // The dialog's channel selector is one higher than the file's channel. OnSave
                    // subtracts 1 again, so channel 0 shows as 1 and is sent back as 0.
                    model.ChanSelectIndex = videoObj.Chnanel + 1;
                    (atv.DataContext as AddFtpTaskDevViewMode).OnSave += (AddFtpTaskDevViewMode a) => {
                        JT_FTP_DOWNLOAD_JOB_ITEM item;
                        item = default(JT_FTP_DOWNLOAD_JOB_ITEM);
                        AddFtpTaskDevViewMode config = atv.DataContext as AddFtpTaskDevViewMode;
                        item.lluAlarm = config.lluAlarm;
                        item.stStartTime = SYSTEMTIME.GetSYSTEMTIME((atv.DataContext as AddFtpTaskDevViewMode).BeginTime);
                        item.stEndTime = SYSTEMTIME.GetSYSTEMTIME((atv.DataContext as AddFtpTaskDevViewMode).EndTime);
                        item.szStorageServerIDNO = "s1";
                        item.szDevIDNO = videoObj.DevIDNO;
                        item.szPlate = DevLicensePlate;
                        item.ucResourceType = (byte)config.CbxStoreIndex;
                        item.ucStreamType = (byte)config.CbxStreamIndex;
                        item.ucStorage = (byte)config.CbxStoreIndex;

                        item.ucChannel = Convert.ToSByte((config.ChanSelectIndex - 1).ToString());
                        item.uID = 0;

                        // Network bits are added together: Wi-Fi 0x01, LAN 0x02, 3G/4G 0x04. All
                        // three give 7, and LAN with 3G/4G gives 6.
                        item.ucNetworkSelected = 0;
                        if (config.ChkWifi)
                        {
                            item.ucNetworkSelected = 0x01;
                        }
                        if (config.ChkLan)
                        {
                            item.ucNetworkSelected += 0x02;
                        }
                        if (config.Chk3_4G)
                        {
                            item.ucNetworkSelected += 0x04;
                        }
                        IntPtr hand = this.GetHandle();
                        FUNDownDataCB mFUNDownDataCB = new FUNDownDataCB(SaveFtpTaskRes);
                        // Added to LsFUNDownDataCBRes before the call, so the callback is still
                        // referenced when the service reports back.
                        LsFUNDownDataCBRes.Add(mFUNDownDataCB);
                        int status = 0;
                        if (mediaService.SFMCAddFtpTask1078(ref item, hand, mFUNDownDataCB, ref status, 1, 1) == (int)MEDIA_NET_ERROR.MEDIA_NET_ERR_SUCCESS)
                        {
                            atv.Hide();
                        }
                    };
                    atv.ShowDialog();
                }
            });
        }

        /// <summary>
        /// Download callback for FTP jobs. It ignores every command type except the job-add reply,
        /// reads the reply structure from the pointer and treats ucError 0 as success.
        /// Dispatcher.Invoke runs the dialog close on the UI thread, where the window belongs,
        /// before the success tip is published.
        /// </summary>
        private void SaveFtpTaskRes(int ntype, IntPtr intpDate, IntPtr intpUser)
        {
            if (ntype != (int)UserCommand.CommandType.SFM_CMD_FTP_DOWNLOAD_JOB_ADD)
            {
                return;
            }
            JT_FTP_DOWNLOAD_JOB_ADD_RESP resp =
                (JT_FTP_DOWNLOAD_JOB_ADD_RESP)Marshal.PtrToStructure(intpDate, typeof(JT_FTP_DOWNLOAD_JOB_ADD_RESP));
            if (resp.ucError == 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (atv != null)
                    {
                        atv.Close();
                    }
                }));
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Ftp_AddSucess") });
                return;
            }
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("Ftp_AddFai") });
        }

        /// <summary>
        /// Removing the handler before adding it means the reused view has OnConfirm attached only
        /// once, however often the dialog is opened.
        /// </summary>
        private void SetStandardOption()
        {
            CommonHelper.IsOnwerMap = false;
            if (stand == null)
            {
                stand = new StandardOptionView();
            }
            (stand.DataContext as StandardOptionViewModel).OnConfirm -= OnConfirm;
            (stand.DataContext as StandardOptionViewModel).OnConfirm += OnConfirm;
            stand.Visibility = Visibility.Visible;
            stand.ShowDialog();
        }

        /// <summary>
        /// Hide, not Close, keeps the window reusable, because a closed WPF window cannot be shown
        /// again.
        /// </summary>
        private void OnConfirm(StandardOptionViewModel Vm)
        {
            CurrStandardOptionViewModel = Vm;
            if (stand != null)
            {
                stand.Hide();
            }
        }

        /// <summary>
        /// Opens the FTP task settings as a modal dialog; nothing is read back from it here.
        /// </summary>
        private void SetFtpTask()
        {
            CommonHelper.IsOnwerMap = false;
            SetFtpTaskConfig config = new SetFtpTaskConfig();
            config.ShowDialog();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the busy flag is cleared
        /// through the UI dispatcher.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                HideBusyLoading();
            });
        }

        /// <summary>
        /// Opens the device picker limited to one device or channel. The callback sets DevId,
        /// DevLicensePlate, ChannelIndex and the JT-specific options from the first picked node,
        /// and does nothing if none was picked.
        /// </summary>
        private void OnShowDeviceDialog()
        {
            ChannelIndex = -1;
            CommonHelper.IsOnwerMap = false;
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam
            {
                IsSupportCheck = false,
                ShowChannels = true,
                SelectBothDeviceAndChannel = true,
                DefSelectDev = defSelectDev,
                FilterDevType = (int)DEVICE_TYPES.DEV_HDVR,
                Callback = nodes =>
                {
                    DeviceNode node = nodes.FirstOrDefault();
                    if (node == null)
                    {
                        return;
                    }
                    // JT devices have no General type. The box is disabled and, if it was checked,
                    // the choice moves to All, so recType falls back to -1.
                    if (CommonHelper.IsJtDev(DeviceManager.Instance.GetDevice(node.NodeId.ToString()).DevType))
                    {
                        JTOptionsVisual = Visibility.Visible;
                        CanGeneralCk = false;
                        if (GeneralIsCk)
                        {
                            GeneralIsCk = false;
                            AllIsCk = true;
                        }
                    }
                    else
                    {
                        JTOptionsVisual = Visibility.Collapsed;
                        CanGeneralCk = true;
                    }
                    if (node.NodeType == DeviceNodeType.Channel)
                    {
                        // A channel node stores its index and writes DevId as
                        // 'parentId(channelName)'; SerchRecFile later strips the part in brackets.
                        ChannelIndex = (int)((ChannelNode)node).ChannelIndex;
                        DevId = string.Format("{0}({1})", node.ParentNode.NodeId, node.NodeName);
                        DevLicensePlate = string.Format("{0}({1})", node.ParentNode.NodeName, node.NodeName);
                    }
                    else
                    {
                        // A device node leaves ChannelIndex at the -1 set above, so all channels
                        // are searched.
                        DevId = node.NodeId;
                        DevLicensePlate = node.NodeName;
                    }
                }
            });
        }

        /// <summary>
        /// The timer starts before the UI update is queued, so the timeout counts from the moment
        /// of the request.
        /// </summary>
        private void ShowBusyLoading()
        {
            timer.Enabled = true;
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = true;
                LoadingText = ResourceHelper.FindKey("BusySearching");
            });
        }

        private void HideBusyLoading()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
            });
            timer.Enabled = false;
        }

        /// <summary>
        /// Searches local storage by fileType. Image files come from the IMGPATH setting folder,
        /// record files from the record control service with callbacks, and log files from the
        /// newest folder found by GetLogDownDir. Folder branches finish before returning and
        /// publish at once; the record branch completes later through SearchMsg.
        /// </summary>
        public void LocalSearch(string devID, int chn, int year, int month, int day, int beginSec, int endSec,
            int recType, int fileType)
        {
            obcGpsFile.Clear();
            obcVFile.Clear();
            // The folder layout is root, then a device folder, then a year-MM-dd folder. The
            // device folder is the first subfolder whose path contains '(devID)'.
            if (fileType == (int)FILE_CONDITION.FILE_TYPE_GENERAL)
            {
                IsBusy = false;
                string imgPath = _appSettingService.GetAppSetting("CONFIG", "IMGPATH", "");
                if (string.IsNullOrEmpty(imgPath) || !Directory.Exists(imgPath))
                {
                    NoData();
                    return;
                }
                string[] dirs = Directory.GetDirectories(imgPath);
                string devDir = dirs == null ? null : dirs.FirstOrDefault(d => d.Contains(string.Format("({0})", devID)));
                if (devDir == null)
                {
                    NoData();
                    return;
                }
                // Month and day are zero-padded to two digits, so month 3 and day 7 give the
                // suffix '-03-07' after the year.
                string dateDir = string.Format("{0}-{1:d2}-{2:d2}", year, month, day);
                string fullDir = Path.Combine(devDir, dateDir);
                // The device model comes from the panel's DevId with any '(channel)' suffix
                // removed, not from devID.
                int index = DevId.IndexOf("(");
                string id = DevId;
                if (index != -1)
                {
                    id = DevId.Substring(0, index);
                }
                DeviceModel devModel = DeviceManager.Instance.GetDevice(id);
                if (Directory.Exists(fullDir))
                {
                    // A file is kept only when IsMatchSearchTime accepts it against the chosen day
                    // plus the begin and end times of day.
                    Directory.GetFiles(fullDir).ToList()
                        .Where(file => IsMatchSearchTime(file, new DateTime(year, month, day).Add(DtTimeBegin.TimeOfDay), new DateTime(year, month, day).Add(DtTimeEnd.TimeOfDay), chn))
                        .ToList()
                        .ForEach(file =>
                        {
                            VedioFileModel vm = ConvertToModel(file, chn, devModel);
                            obcVFile.Add(vm);
                        });
                }
                if (obcVFile.Any())
                {
                    // CodeValue tells listeners which file type the list holds, read from the
                    // check boxes at this moment.
                    short codeValue = (int)FILE_CONDITION.FILE_TYPE_GENERAL;
                    if (RecrodIsCk)
                    {
                        codeValue = (int)FILE_CONDITION.FILE_TYPE_RECORD;
                    }
                    else if (LogIsCk)
                    {
                        codeValue = (int)FILE_CONDITION.FILE_TYPE_LOG;
                    }
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataEventEnum.UI,
                        Code = (int)UIDataEnum.视频树View_加载视频结束,
                        CodeValue = codeValue,
                        Obj = obcVFile,
                        ExtendObj = obcGpsFile
                    });
                }
            }
            else if (fileType == (int)FILE_CONDITION.FILE_TYPE_RECORD)
            {
                IRecCtrlService recCtrlService = ServiceLocator.Current.GetInstance<IRecCtrlService>();
                // Any earlier local search handle is stopped before a new one is opened into
                // localHandel.
                if (localHandel != 0)
                {
                    recCtrlService.StopLocalSearch(localHandel);
                }
                recCtrlService.OpenLocalSearchHandle(ref localHandel);
                // Both callbacks are kept in lists so they stay referenced while the search runs,
                // and both are set before StartLocalSearch.
                FUNSearchMsgCB msgCallback = new FUNSearchMsgCB(SearchMsg);
                LsfUNSearchMsgCB.Add(msgCallback);
                recCtrlService.SetLocalSearchMsgCB(localHandel, this.GetHandle(), msgCallback);
                FUNSearchData dataCallback = new FUNSearchData(SearchDataLocal);
                LsfUnSearchData.Add(dataCallback);
                recCtrlService.SetLocalSearchDataCB(localHandel, this.GetHandle(), dataCallback);
                recCtrlService.StartLocalSearch(localHandel, devID, chn, year, month, day, beginSec, endSec, recType);
            }
            else if (fileType == (int)FILE_CONDITION.FILE_TYPE_LOG)
            {
                // The folder searched is the one GetLogDownDir returns. Files ending in .jpg, in
                // any letter case, are skipped, and no time window is applied.
                IsBusy = false;
                string logPath = _appSettingService.GetAppSetting("CONFIG", "IMGPATH", "");
                if (fileType == (int)FILE_CONDITION.FILE_TYPE_LOG)
                {
                    logPath = GetLogDownDir();
                }
                if (string.IsNullOrEmpty(logPath) || !Directory.Exists(logPath))
                {
                    NoData();
                    return;
                }
                string[] dirs = Directory.GetDirectories(logPath);
                string devDir = dirs == null ? null : dirs.FirstOrDefault(d => d.Contains(string.Format("({0})", devID)));
                if (devDir == null)
                {
                    NoData();
                    return;
                }
                string dateDir = string.Format("{0}-{1:d2}-{2:d2}", year, month, day);
                string fullDir = Path.Combine(devDir, dateDir);
                int index = DevId.IndexOf("(");
                string id = DevId;
                if (index != -1)
                {
                    id = DevId.Substring(0, index);
                }
                DeviceModel devModel = DeviceManager.Instance.GetDevice(id);
                if (Directory.Exists(fullDir))
                {
                    Directory.GetFiles(fullDir).ToList().ForEach(file =>
                    {
                        if (!file.ToLower().EndsWith(".jpg"))
                        {
                            VedioFileModel vm = ConvertToModel(file, chn, devModel);
                            obcVFile.Add(vm);
                        }
                    });
                }
                if (obcVFile.Any())
                {
                    short codeValue = (int)FILE_CONDITION.FILE_TYPE_LOG;
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                    {
                        Module = (int)DataEventEnum.UI,
                        Code = (int)UIDataEnum.视频树View_加载视频结束,
                        CodeValue = codeValue,
                        Obj = obcVFile,
                        ExtendObj = obcGpsFile
                    });
                    return;
                }
                // A log search with no files shows the no-data tip.
                NoData();
            }
        }

        private void NoData()
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("SearchResultNoData") });
        }

        /// <summary>
        /// Looks for GPS_DOWNLOAD\DOWNLOAD_FILE at the root of every logical drive and returns the
        /// full path of the one written most recently. It returns an empty string when no drive has
        /// it, which LocalSearch treats as no data.
        /// </summary>
        private string GetLogDownDir()
        {
            string result = string.Empty;
            string[] drives = Environment.GetLogicalDrives();
            List<DirectoryInfo> dirs = new List<DirectoryInfo>();
            foreach (string drive in drives)
            {
                string path = Path.Combine(drive, "GPS_DOWNLOAD\\DOWNLOAD_FILE");
                if (Directory.Exists(path))
                {
                    dirs.Add(new DirectoryInfo(path));
                }
            }
            if (dirs.Count > 0)
            {
                dirs = dirs.OrderByDescending(x => x.LastWriteTime).ToList();
                result = dirs[0].FullName;
            }
            return result;
        }

        /// <summary>
        /// Per-file callback for local record searches. It converts the native file info into a
        /// VedioFileModel and skips files whose device is unknown. A channel index beyond the
        /// device's channel names gets a made-up name: index 4 on a 4-channel device becomes 'CH5'.
        /// </summary>
        private void SearchDataLocal(IntPtr pRecFileInfo, IntPtr pUsr)
        {
            LPIRECFileInfo_S fileInfo = pRecFileInfo.IntPtrToStruct<LPIRECFileInfo_S>();
            VedioFileModel vm = ModelHelper.LPIRECFileInfoToVideoData(fileInfo);
            DeviceModel device = DeviceManager.Instance.GetDevice(vm.DevIDNO);
            if (device == null)
            {
                return;
            }
            vm.LicensePlate = device.DevName;
            vm.Location = ResourceHelper.FindKey("RecordLLocalDisk");
            if (vm.Chnanel >= device.Channels.Length)
            {
                vm.ChnanelName = "CH" + (vm.Chnanel + 1);
            }
            else
            {
                vm.ChnanelName = device.Channels[vm.Chnanel];
            }
            obcGpsFileLocal.Add(fileInfo);
            obcVFile.Add(vm);
        }

        /// <summary>
        /// Per-file callback for server searches. It adds to both collections together, so item i
        /// of obcGpsFile matches item i of obcVFile after each cleared search.
        /// </summary>
        private void SearchData(IntPtr pRecFileInfo, IntPtr pUsr)
        {
            GPSFile_S gpsFile = pRecFileInfo.IntPtrToStruct<GPSFile_S>();
            VedioFileModel vm = ModelHelper.ToVedioFile(gpsFile);
            DeviceModel device = DeviceManager.Instance.GetDevice(vm.DevIDNO);
            vm.LicensePlate = device.DevName;
            if (vm.Chnanel >= device.Channels.Length)
            {
                vm.ChnanelName = "CH" + (vm.Chnanel + 1);
            }
            else
            {
                vm.ChnanelName = device.Channels[vm.Chnanel];
            }
            vm.LicensePlate = device.DevName;
            obcGpsFile.Add(gpsFile);
            obcVFile.Add(vm);
        }

        /// <summary>
        /// Any exception while reading the name yields false, so a file with an unreadable name is
        /// skipped. With chn 1 the name must start with 'CH2-'.
        /// </summary>
        private bool IsMatchSearchTime(string file, DateTime startTime, DateTime endTime, int chn)
        {
            try
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (name == null)
                {
                    return false;
                }
                if (!name.Contains("CH") || !name.Contains("-"))
                {
                    return false;
                }
                if (chn != -1 && name.Split('-')[0] != "CH" + (chn + 1))
                {
                    return false;
                }
                // Matches only files whose name holds both "CH" and "-", whose name starts with
                // "CH{chn+1}-" unless chn is -1 (all channels), and whose timestamp falls inside
                // the full begin and end DateTime, bounds included. beginSec and endSec are not
                // used here.
                DateTime? time = GetDateTimeFromSnapshotPath(file);
                if (!time.HasValue)
                {
                    return false;
                }
                if (time >= startTime && time <= endTime)
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Takes the text after the first '-' of the file name, so 'CH2-yyyyMMdd-HHmmss' leaves
        /// 'yyyyMMdd-HHmmss'. With no '-', IndexOf gives -1 and the whole name is parsed. The
        /// second format allows dashes inside the date. If neither format parses, time holds
        /// DateTime.MinValue, which is returned and falls outside any search window.
        /// </summary>
        private DateTime? GetDateTimeFromSnapshotPath(string file)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (name == null)
            {
                return null;
            }
            try
            {
                int index = name.IndexOf("-");
                string timeText = name.Substring(index + 1);
                DateTime time;
                if (!DateTime.TryParseExact(timeText, "yyyyMMdd-HHmmss", CultureInfo.CurrentCulture,
                    DateTimeStyles.AdjustToUniversal, out time))
                {
                    DateTime.TryParseExact(timeText, "yyyy-MM-dd-HHmmss", CultureInfo.CurrentCulture,
                        DateTimeStyles.AdjustToUniversal, out time);
                }
                return time;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a display model for a file found on disk. Size is in MiB rounded to two places,
        /// so 1572864 bytes gives 1.5 and 5242880 gives 5.
        /// </summary>
        private VedioFileModel ConvertToModel(string file, int channelIndex, DeviceModel devModel)
        {
            VedioFileModel vm = new VedioFileModel();
            vm.FileType = ResourceHelper.FindKey("RecordLNomal");
            vm.FileName = Path.GetFileName(file);
            vm.Location = file;
            vm.Len = Math.Round(new FileInfo(file).Length * 1d / 1048576d, 2).ToString();
            vm.FilePath = file;
            DateTime? time = GetDateTimeFromSnapshotPath(file);
            vm.time = time.HasValue ? time.Value.ToString() : null;
            vm.Chnanel = channelIndex;
            // With chn -1 the channel name comes from the file name prefix, so 'CH3-...' shows as
            // CH3; otherwise it is CH followed by the searched index plus 1.
            if (channelIndex == -1 && vm.FileName.Contains("CH") && vm.FileName.Contains("-"))
            {
                vm.ChnanelName = vm.FileName.Split('-')[0];
            }
            else
            {
                vm.ChnanelName = string.Format("CH{0}", channelIndex + 1);
            }
            vm.DevIDNO = devModel.DevID;
            vm.LicensePlate = deviceModel.DevName;
            return vm;
        }

        /// <summary>
        /// Status callback shared by local record searches and server searches. Values 0 and 3 end
        /// the search: the busy state is cleared, results are published with a CodeValue taken from
        /// the current check boxes, and the no-data tip appears when both collections are empty.
        /// Value 1 clears the busy state and shows the RecordLOffline2 error; other values are
        /// ignored.
        /// </summary>
        private void SearchMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            short fileType = (int)FILE_CONDITION.FILE_TYPE_GENERAL;
            if (RecrodIsCk)
            {
                fileType = (int)FILE_CONDITION.FILE_TYPE_RECORD;
            }
            else if (LogIsCk)
            {
                fileType = (int)FILE_CONDITION.FILE_TYPE_LOG;
            }
            if (nMsg == 3 || nMsg == 0)
            {
                HideBusyLoading();
                _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj
                {
                    Module = (int)DataEventEnum.UI,
                    Code = (int)UIDataEnum.视频树View_加载视频结束,
                    CodeValue = fileType,
                    Obj = obcVFile,
                    ExtendObj = obcGpsFile
                });
                if ((obcVFile == null || obcVFile.Count == 0) && (obcGpsFile == null || obcGpsFile.Count == 0))
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("SearchResultNoData") });
                }
            }
            else if (nMsg == 1)
            {
                HideBusyLoading();
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel
                {
                    WindowType = PopupWindowType.Error,
                    Vm = new SimplePopupDialogViewModel
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = ResourceHelper.FindKey("RecordLOffline2")
                    }
                });
            }
        }

        /// <summary>
        /// Stops the previous handle and clears the results. It then opens a new handle into
        /// searchHandel and registers both callbacks before starting, so results land in the
        /// freshly cleared collections.
        /// </summary>
        public void ServerSearch(int locationType, string devID, int chn, int year, int month, int day,
            int beginSec, int endSec,
            int recType, int fileType, bool isJtDev = false)
        {
            StopSearch();
            obcGpsFile.Clear();
            obcVFile.Clear();
            mediaService.SFOpenSrchFile(ref searchHandel, devID, locationType, fileType);
            fUNMsgCBTwo = SearchMsg;
            mediaService.SFSetSearchMsgCB(searchHandel, this.GetHandle(), fUNMsgCBTwo);
            fUNFileCB = SearchData;
            mediaService.SFSetSearchFileCB(searchHandel, this.GetHandle(), fUNFileCB);
            // For JT devices, options from the dialog become numeric fields. In each group the
            // first checked option, in the order tested, wins; with none checked the field stays
            // 0.
            if (isJtDev) //如果是国标设备则传入参数
            {
                ulong alarmSign = 0;
                byte sendSwitch = 0;
                byte streamType = 0;
                byte memoryType = 0;
                int reserve = 0;
                if (CurrStandardOptionViewModel.AudioVideo_Checked)
                {
                    sendSwitch = 0;
                }
                else if (CurrStandardOptionViewModel.Audio_Checked)
                {
                    sendSwitch = 1;
                }
                else if (CurrStandardOptionViewModel.Video_Checked)
                {
                    sendSwitch = 2;
                }
                else if (CurrStandardOptionViewModel.Video_AudioVideo_Checked)
                {
                    sendSwitch = 3;
                }

                if (CurrStandardOptionViewModel.AllBitStream_Checked)
                {
                    streamType = 0;
                }
                else if (CurrStandardOptionViewModel.MainStream_Checked)
                {
                    streamType = 1;
                }
                else if (CurrStandardOptionViewModel.Substream_Checked)
                {
                    streamType = 2;
                }

                if (CurrStandardOptionViewModel.MainMemory_Checked)
                {
                    memoryType = 0;
                }
                else if (CurrStandardOptionViewModel.DisasterMemory_Checked)
                {
                    memoryType = 1;
                }
                // Selected alarm types become a bit mask with bit i for type i, so types 0 and 3
                // give 1 + 8 = 9. With none selected, the mask has all 64 bits set when Alarm is
                // checked and is 0 otherwise.
                if (CurrStandardOptionViewModel.LsSlectAlermType != null && CurrStandardOptionViewModel.LsSlectAlermType.Count > 0)
                {
                    for (int i = 0; i < StandardOptionViewModel.AlarmBitCount; i++)
                    {
                        ulong alarm = 0x0;
                        alarm = (ulong)1 << i;
                        if (CurrStandardOptionViewModel.LsSlectAlermType.Exists(x => x == i))
                        {
                            alarmSign += alarm;
                        }
                    }
                }
                else
                {
                    if (AlarmIsCk)
                        alarmSign = 0xFFFFFFFFFFFFFFFF;
                    else
                        alarmSign = 0;
                }

                mediaService.SFStartSearchFile1078(searchHandel, year, month, day, recType, chn, beginSec, endSec,
                    alarmSign, sendSwitch, streamType, memoryType, reserve);
            }
            else//普通文件进行呼出
            {
                // Non-JT devices receive only the day, channel, time window and recType.
                mediaService.SFStartSearchFile(searchHandel, year, month, day, chn, beginSec, endSec, recType);
            }
        }

        /// <summary>
        /// Called before each server search with the current handle, which is 0 before the first
        /// search has opened one.
        /// </summary>
        private void StopSearch()
        {
            mediaService.StopServerSearch(searchHandel);
        }
        #endregion MEF

    }
}
