using CommonServiceLocator;
using NewClientWpf.Apis;
using static NewClientWpf.Apis.MediaNetLIB;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.Events.PayloadEvents;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.MyWindow;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using Timer = System.Timers.Timer;

namespace NewClientWpf.Modules.RecordSideBar.ViewModel
{
    [Export]
    public partial class RecordSideBarViewModel : ObservableBase
    {
        /// <summary>
        /// The device of the most recent selection or search. Search callbacks and file converters
        /// read it, so it must be set before they run.
        /// </summary>
        private DeviceModel deviceModel;

        private AddFtpTaskDevView atv;
        private Prism.Events.IEventAggregator _eventAggregator;
        private readonly IAppSettingService _appSettingService;
        private readonly AppGlobalData _appGlobalData;
        int ChannelIndex = -1;

        private string defSelectDev = "";
        private Timer timerSearch;
        private string _devID;
        List<NetApi.FUNDownDataCB> LsFUNDownDataCBRes = new List<NetApi.FUNDownDataCB>();

        private StandardOptionView stand;
        private StandardOptionViewModel CurrStandardOptionViewModel =
            new StandardOptionViewModel(null);
        private Regex _regex = new Regex(@"\(\d*\)$");
        private int localHandel = 0;
        private int searchHandel = 0;

        private FUNMsgCBTwo fUNMsgCBTwo;
        private FUNFileCB fUNFileCB;
        private FUNFileCB fUNFileCBNew;
        ObservableCollection<GPSFile_S> obcGpsFile = new ObservableCollection<GPSFile_S>();
        ObservableCollection<GPSFileDat_S> obcGpsFile_Dat = new ObservableCollection<GPSFileDat_S>();
        ObservableCollection<LPIRECFileInfo_S> obcGpsFileLocal = new ObservableCollection<LPIRECFileInfo_S>();
        ObservableCollection<VideoFileModel> obcVFile = new ObservableCollection<VideoFileModel>();
        List<FUNSearchData> LsfUnSearchData = new List<FUNSearchData>();
        List<FUNSearchMsgCB> LsfUNSearchMsgCB = new List<FUNSearchMsgCB>();
        List<FUNMsgRecDateCB> lsFUNMsgRecData = new List<FUNMsgRecDateCB>();
        List<FUNMsgCBTwo> LsfuncRecDataCB = new List<FUNMsgCBTwo>();
        List<FUNDataCBDatDate> lsFuncData = new List<FUNDataCBDatDate>();
        List<DateTime> lsRecordDate = new List<DateTime>();
        private int localSearchChn = -1;

        private int currRecordDiskType = 0;
        private bool supportDiskTypeSearch = false;
        private IMediaNetService mediaService = ServiceLocator.Current.GetInstance<IMediaNetService>();

        private bool noticeSelectDev = true;

        private bool isSearchDat = false;

        private bool useNewDatSubstreamSearch;

        private int currMonth;

        private int currYear;

        private int dateSearchHandel;

        private string _SelectAlarmType;

        public string SelectAlarmType
        {
            get { return this._SelectAlarmType; }
            set { this.Set(() => this.SelectAlarmType, ref this._SelectAlarmType, value); }
        }

        private bool _useNewDat = false;

        public bool UseNewDat
        {
            get { return this._useNewDat; }
            set { this.Set(() => this.UseNewDat, ref this._useNewDat, value); }
        }

        public ObservableCollection<CheckKeyValueModel> AlarmTypes { get; set; }
        private List<int> LsSeclectAlarm = new List<int>();
        private bool DisabeDiskTypeSearch = false;

        private bool _IsClearSelectDays;
        public bool IsClearSelectDays
        {
            get { return this._IsClearSelectDays; }
            set { this.Set(() => this.IsClearSelectDays, ref this._IsClearSelectDays, value); }
        }

        private DateTime _SelectMonth;
        public DateTime SelectMonth
        {
            // Changing the calendar month re-queries the days for an online device. Command
            // version 1 uses the dat query. Any other version, or no selected device, uses the
            // older query.
            get { return this._SelectMonth; }
            set
            {
                this.Set(() => this.SelectMonth, ref this._SelectMonth, value);
                var devId = this.DevId;
                if (DevId != null && DevId.Contains("("))
                {
                    devId = DevId.Split('(')[0];
                }

                if (!string.IsNullOrEmpty(devId))
                {
                    //设备在线才进行日历检索
                    if (DeviceManager.Instance.GetDevice(devId).IOnline == 1)
                    {
                        if (deviceModel != null)
                        {
                            if (deviceModel.RecSearchCmdVer == 1)
                            {
                                SearchRecordDatDays(devId, value.Year, value.Month);
                            }
                            else
                            {
                                SearchRecordDays(devId, value.Year, value.Month);
                            }
                        }
                        else
                        {
                            SearchRecordDays(devId, value.Year, value.Month);
                        }
                    }

                }
            }

        }

        private ObservableCollection<DateTime> _RecordDays;
        public ObservableCollection<DateTime> RecordDays
        {
            get { return this._RecordDays; }
            set { this.Set(() => this.RecordDays, ref this._RecordDays, value); }
        }

        private Visibility _JTOptionsVisual = Visibility.Collapsed;
        public Visibility JTOptionsVisual
        {
            get { return this._JTOptionsVisual; }
            set
            {
                this.Set(() => this.JTOptionsVisual, ref this._JTOptionsVisual, value);
                // In the JT option view, logs are hidden, pictures are hidden while the device
                // source is checked, and recordings are forced on.
                if (value == Visibility.Visible)
                {
                    //普通录像不能勾选按部标界面下时
                    VisualLogCk = Visibility.Collapsed;
                    if (DevIsCk)
                    {
                        VisualImageCk = Visibility.Collapsed;
                    }
                    else
                    {
                        VisualImageCk = Visibility.Visible;
                    }
                    RecrodIsCk = true;
                }
                else
                {
                    VisualLogCk = Visibility.Visible;
                    VisualImageCk = Visibility.Visible;
                }
            }
        }

        private Visibility _DiskTypeVisual = Visibility.Collapsed;
        public Visibility DiskTypeVisual
        {
            get { return this._DiskTypeVisual; }
            set
            {
                this.Set(() => this.DiskTypeVisual, ref this._DiskTypeVisual, value);
            }
        }

        private Visibility _StreamTypeVisual = Visibility.Collapsed;
        public Visibility StreamTypeVisual
        {
            get { return this._StreamTypeVisual; }
            set
            {
                this.Set(() => this.StreamTypeVisual, ref this._StreamTypeVisual, value);
            }
        }

        private Visibility _JTPanelVisual = Visibility.Collapsed;
        public Visibility JTPanelVisual
        {
            get { return this._JTPanelVisual; }
            set
            {
                this.Set(() => this.JTPanelVisual, ref this._JTPanelVisual, value);
            }
        }

        private Visibility _VisualLogCk;
        public Visibility VisualLogCk
        {
            get { return this._VisualLogCk; }
            set
            {
                this.Set(() => this.VisualLogCk, ref this._VisualLogCk, value);
            }
        }

        private Visibility _VisualImageCk;
        public Visibility VisualImageCk
        {
            get { return this._VisualImageCk; }
            set
            {
                this.Set(() => this.VisualImageCk, ref this._VisualImageCk, value);
            }
        }
        private Visibility _BitStreamTypeVisual = Visibility.Collapsed;
        public Visibility BitStreamTypeVisual
        {
            get
            {
                return this._BitStreamTypeVisual;
            }
            set
            {
                this.Set(() => this.BitStreamTypeVisual, ref this._BitStreamTypeVisual, value);
            }
        }

        private Visibility _RecTalkbackVisual = Visibility.Collapsed;
        public Visibility RecTalkbackVisual
        {
            get
            {
                return this._RecTalkbackVisual;
            }
            set
            {
                this.Set(() => this.RecTalkbackVisual, ref this._RecTalkbackVisual, value);
            }
        }

        private Visibility _RecordLVideoTypeVisual;
        public Visibility RecordLVideoTypeVisual
        {
            get { return this._RecordLVideoTypeVisual; }
            set
            {
                this.Set(() => this.RecordLVideoTypeVisual, ref this._RecordLVideoTypeVisual, value);
            }
        }

        private Visibility _DevChkVisual;
        public Visibility DevChkVisual
        {
            get { return this._DevChkVisual; }
            set
            {
                // LocalChkVisual always follows DevChkVisual, so anything that must hide only the
                // local option sets it afterwards, as GpsIsCk does.
                this.Set(() => this.DevChkVisual, ref this._DevChkVisual, value);
                LocalChkVisual = DevChkVisual;
            }
        }

        private Visibility _localChkVisual;
        public Visibility LocalChkVisual
        {
            get { return this._localChkVisual; }
            set
            {
                this.Set(() => this.LocalChkVisual, ref this._localChkVisual, value);
            }
        }

        private Visibility _storageSvrChkVisual;
        public Visibility StorageSvrChkVisual
        {
            get { return this._storageSvrChkVisual; }
            set
            {
                this.Set(() => this.StorageSvrChkVisual, ref this._storageSvrChkVisual, value);
            }
        }

        public string DevId
        {
            get
            {
                return this._devID;
            }
            set
            {
                this.Set(() => this.DevId, ref this._devID, value);
            }
        }
        private string _DevLicensePlate;
        public string DevLicensePlate
        {
            get { return this._DevLicensePlate; }
            set { this.Set(() => this.DevLicensePlate, ref this._DevLicensePlate, value); }
        }

        private DateTime _dtTime;

        public DateTime DtTime
        {
            get { return this._dtTime; }
            set
            {
                this.Set(() => this.DtTime, ref this._dtTime, value);
            }
        }

        private DateTime _dtTimeBegin;

        public DateTime DtTimeBegin
        {
            get { return this._dtTimeBegin; }
            set
            {
                this.Set(() => this.DtTimeBegin, ref this._dtTimeBegin, value);
            }
        }

        private DateTime _dtTimeEnd;
        public DateTime DtTimeEnd
        {
            get { return this._dtTimeEnd; }
            set { this.Set(() => this.DtTimeEnd, ref this._dtTimeEnd, value); }
        }

        private bool _devIsCk;

        public bool DevIsCk
        {
            get { return this._devIsCk; }
            set
            {
                this.Set(() => this.DevIsCk, ref this._devIsCk, value);
                if (value)
                {
                    //普通录像不能勾选按部标界面下时
                    VisualLogCk = JTOptionsVisual != Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
                    VisualImageCk = JTOptionsVisual != Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;

                    // With EVVI GPS search on, the disk-type choice stays hidden whatever the
                    // device supports.
                    if (!_appGlobalData.EnableSelriZaGpsSearch)
                    {
                        DiskTypeVisual = deviceModel != null && supportDiskTypeSearch ? Visibility.Visible : Visibility.Collapsed;
                    }

                    // The GPS type option needs app version 8240424 or later and EVVI GPS search.
                    ShowGpsType = _appGlobalData.AppVersion >= 8240424 && _appGlobalData.EnableSelriZaGpsSearch;

                    if (useNewDatSubstreamSearch)
                    {
                        StreamTypeVisual = Visibility.Visible;
                    }
                }
                else
                {
                    DiskTypeVisual = Visibility.Collapsed;
                }

            }
        }

        private bool _RecTalkbackIsCk;
        public bool RecTalkbackIsCk
        {
            get { return this._RecTalkbackIsCk; }
            set
            {
                this.Set(() => this.RecTalkbackIsCk, ref this._RecTalkbackIsCk, value);
                // Talkback recordings exist only on the server, so the server source is forced and
                // the device and disk options are hidden.
                if (value)
                {
                    RecordLVideoTypeVisual = Visibility.Collapsed;
                    ServerIsCk = true;
                    DevChkVisual = Visibility.Collapsed;
                    DiskTypeVisual = Visibility.Collapsed;
                }
            }
        }

        private bool _AllStreamCheck = true;

        public bool AllStreamCheck
        {
            get { return this._AllStreamCheck; }
            set { this.Set(() => this.AllStreamCheck, ref this._AllStreamCheck, value); }
        }


        private bool _MainStreamCheck;

        public bool MainStreamCheck
        {
            get { return this._MainStreamCheck; }
            set { this.Set(() => this.MainStreamCheck, ref this._MainStreamCheck, value); }
        }


        private bool _SubStreamCheck;

        public bool SubStreamCheck
        {
            get { return this._SubStreamCheck; }
            set { this.Set(() => this.SubStreamCheck, ref this._SubStreamCheck, value); }
        }

        private bool _EnableChkLocal = true;
        public bool EnableChkLocal
        {
            get { return this._EnableChkLocal; }
            set { this.Set(() => this.EnableChkLocal, ref this._EnableChkLocal, value); }
        }
        private bool _localIsCk;
        public bool LocalIsCk
        {
            get { return this._localIsCk; }
            set
            {
                this.Set(() => this.LocalIsCk, ref this._localIsCk, value);
                if (value)
                {
                    VisualImageCk = Visibility.Visible;
                    // Local pictures have no category filter, so All is selected.
                    if (PictureIsCk)
                    {
                        AllIsCk = true;
                    }
                    ShowGpsType = false;
                    StreamTypeVisual = Visibility.Collapsed;
                }
            }
        }

        private bool _serverIsCk;

        public bool ServerIsCk
        {
            get { return this._serverIsCk; }
            set
            {
                this.Set(() => this.ServerIsCk, ref this._serverIsCk, value);
                if (value)
                {
                    // Logs cannot be searched on the storage server, so a checked log type falls
                    // back to recordings.
                    if (LogIsCk)
                    {
                        RecrodIsCk = true;
                    }
                    VisualLogCk = Visibility.Collapsed;
                    VisualImageCk = Visibility.Visible;
                    ShowGpsType = false;
                    StreamTypeVisual = Visibility.Collapsed;
                }
            }
        }

        private bool _downServerIsCk;
        public bool DownServerIsCk
        {
            get { return this._downServerIsCk; }
            set
            {
                this.Set(() => this.DownServerIsCk, ref this._downServerIsCk, value);
                if (value)
                {
                    if (LogIsCk)
                    {
                        RecrodIsCk = true;
                    }
                    VisualLogCk = Visibility.Collapsed;
                    VisualImageCk = Visibility.Visible;
                    ShowGpsType = _appGlobalData.AppVersion >= 8240424 && _appGlobalData.EnableSelriZaGpsSearch;
                    StreamTypeVisual = Visibility.Collapsed;
                }
            }
        }

        private bool _recrodIsCk;
        public bool RecrodIsCk
        {
            get { return this._recrodIsCk; }
            set
            {
                this.Set(() => this.RecrodIsCk, ref this._recrodIsCk, value);
                if (value)
                {
                    ResourceHelper.SetResourceByKey("RecordLVideoTypeDes", "RecordLVideoType");
                    RecordLVideoTypeVisual = Visibility.Visible;
                    DevChkVisual = Visibility.Visible;
                    StorageSvrChkVisual = Visibility.Visible;
                    // Disk-type choice appears for recordings only when the selected device
                    // supports it.
                    DiskTypeVisual = supportDiskTypeSearch ? Visibility.Visible : Visibility.Collapsed;

                    if (useNewDatSubstreamSearch)
                    {
                        StreamTypeVisual = Visibility.Visible;
                    }
                }
            }
        }
        private bool _pictureIsCk;
        public bool PictureIsCk
        {
            get { return this._pictureIsCk; }
            set
            {
                this.Set(() => this.PictureIsCk, ref this._pictureIsCk, value);
                if (value)
                {
                    ResourceHelper.SetResourceByKey("RecordLVideoTypeDes", "RecordLPictureType");
                    if (LocalIsCk)
                    {
                        AllIsCk = true;
                    }
                    RecordLVideoTypeVisual = Visibility.Visible;
                    DevChkVisual = Visibility.Visible;
                    StorageSvrChkVisual = Visibility.Visible;
                    DiskTypeVisual = Visibility.Collapsed;
                    StreamTypeVisual = Visibility.Collapsed;
                }
                else
                {
                    EnableChkLocal = true;
                }
            }
        }
        private bool _logIsCk;
        public bool LogIsCk
        {
            get { return this._logIsCk; }
            set
            {
                this.Set(() => this.LogIsCk, ref this._logIsCk, value);
                if (value)
                {
                    ResourceHelper.SetResourceByKey("RecordLVideoTypeDes", "RecordLLogType");
                    RecordLVideoTypeVisual = Visibility.Collapsed;
                    // Logs have no general/alarm split, so All is forced.
                    AllIsCk = true;
                    DevChkVisual = Visibility.Visible;
                    StorageSvrChkVisual = Visibility.Visible;
                    DiskTypeVisual = Visibility.Collapsed;
                    StreamTypeVisual = Visibility.Collapsed;
                }
            }
        }

        private bool _gpsIsCk;

        public bool GpsIsCk
        {
            get { return this._gpsIsCk; }
            set
            {
                this.Set(() => this.GpsIsCk, ref this._gpsIsCk, value);
                // GPS files come only from the device. Local and storage-server sources are hidden
                // after DevChkVisual, which would otherwise show local too.
                if (value)
                {
                    RecordLVideoTypeVisual = Visibility.Collapsed;
                    DevIsCk = true;
                    DevChkVisual = Visibility.Visible;
                    LocalChkVisual = Visibility.Collapsed;
                    StorageSvrChkVisual = Visibility.Collapsed;
                    DiskTypeVisual = Visibility.Collapsed;
                }
            }
        }

        private bool _showGpsType;
        public bool ShowGpsType
        {
            get { return this._showGpsType; }
            set { this.Set(() => this.ShowGpsType, ref this._showGpsType, value); }
        }

        private bool _generalIsCk;
        public bool GeneralIsCk
        {
            get { return this._generalIsCk; }
            set
            {
                this.Set(() => this.GeneralIsCk, ref this._generalIsCk, value);
            }
        }

        private bool _CanGeneralCk = true;
        public bool CanGeneralCk
        {
            get { return this._CanGeneralCk; }
            set
            {
                this.Set(() => this.CanGeneralCk, ref this._CanGeneralCk, value);
            }
        }

        private bool _alarmIsCk;
        public bool AlarmIsCk
        {
            get { return this._alarmIsCk; }
            set
            {
                this.Set(() => this.AlarmIsCk, ref this._alarmIsCk, value);
            }
        }

        private bool _allIsCk;
        public bool AllIsCk
        {
            get { return this._allIsCk; }
            set
            {
                this.Set(() => this.AllIsCk, ref this._allIsCk, value);
            }
        }

        private string _loadingText;
        public string LoadingText
        {
            get { return this._loadingText; }
            set
            {
                this.Set(() => this.LoadingText, ref this._loadingText, value);
            }
        }
        private bool _DiskAllCheck = true;
        public bool DiskAllCheck
        {
            get { return this._DiskAllCheck; }
            set
            {
                this.Set(() => this.DiskAllCheck, ref this._DiskAllCheck, value);
                // Disk types: 0 all, 1 main, 2 SD, 3 backup. Unchecking does not reset the value,
                // so the last checked radio wins.
                if (value)
                {
                    currRecordDiskType = 0;
                }
            }
        }
        private bool _DiskMainCheck;
        public bool DiskMainCheck
        {
            get { return this._DiskMainCheck; }
            set
            {
                this.Set(() => this.DiskMainCheck, ref this._DiskMainCheck, value);
                if (value)
                {
                    currRecordDiskType = 1;
                }
            }
        }
        private bool _DiskSdCheck;
        public bool DiskSdCheck
        {
            get { return this._DiskSdCheck; }
            set
            {
                this.Set(() => this.DiskSdCheck, ref this._DiskSdCheck, value);
                if (value)
                {
                    currRecordDiskType = 2;
                }
            }
        }
        private bool _DiskBackCheck;
        public bool DiskBackCheck
        {
            get { return this._DiskBackCheck; }
            set
            {
                this.Set(() => this.DiskBackCheck, ref this._DiskBackCheck, value);
                if (value)
                {
                    currRecordDiskType = 3;
                }
            }
        }

        private bool _isBusy;

        public bool IsBusy
        {
            get { return this._isBusy; }
            set { this.Set(() => this.IsBusy, ref this._isBusy, value); }
        }

        private List<KeyValueModel> _bitStreamTypeData;

        public List<KeyValueModel> BitStreamTypeData
        {
            get { return this._bitStreamTypeData; }
            set
            {
                this.Set(() => this.BitStreamTypeData, ref this._bitStreamTypeData, value);
            }
        }

        private KeyValueModel _SelectBitStreamType;

        public KeyValueModel SelectBitStreamType
        {
            get { return this._SelectBitStreamType; }
            set
            {
                this.Set(() => this.SelectBitStreamType, ref this._SelectBitStreamType, value);
            }
        }

        [ImportingConstructor]
        public RecordSideBarViewModel(IEventAggregator iEventAggregator,
            IAppSettingService appSettingService)
        {
            this._eventAggregator = iEventAggregator;
            this._appSettingService = appSettingService;
            // _appGlobalData must be assigned before Init, because the DevIsCk setter called from
            // Init reads it.
            this._appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();

            // Only the exact string "1" disables disk-type search.
            DisabeDiskTypeSearch = _appSettingService.GetAppSetting("RECCONFIG", "DisableDiskTypeSearch", "0") == "1";
            Init();
        }

        private void SearchRecFile()
        {
            if (string.IsNullOrEmpty(DevId))
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                {
                    WindowType = PopupWindowType.Message,
                    Vm = new SimplePopupDialogViewModel()
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = ResourceHelper.FindKey("RecordLIDEmpty"),
                    },
                });
                return;
            }
            var devId = DevId;
            if (DevId.Contains("("))
            {
                devId = DevId.Split('(')[0];
            }

            // deviceModel is refreshed from the id without the "(channel)" suffix. For example,
            // "10001(CH1)" becomes "10001". Every later branch reads this field.
            deviceModel = DeviceManager.Instance.GetDevice(devId);

            //设备欠费远程下，各远程中间都会限制设备，以免对通通讯造成压力
            if (CommonHelper.IsArrear(deviceModel))
            {
                ShowTip(ResourceHelper.FindKey("DevStatusDevFeeHasArrear"));
                return;
            }

            int beginSec, endSec;
            // The full DateTime values are compared, so the end must be strictly later than the
            // begin. Equal times are rejected.
            if (DtTimeEnd.CompareTo(DtTimeBegin) <= 0)
            {
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                {
                    WindowType = PopupWindowType.Error,
                    Vm = new SimplePopupDialogViewModel()
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = ResourceHelper.FindKey("RecordLTimeError"),
                    },
                });
                return;
            }

            //计算要检索的开始和结束时间
            beginSec = DtTimeBegin.Hour * 3600 + DtTimeBegin.Minute * 60 + DtTimeBegin.Second;
            endSec = DtTimeEnd.Hour * 3600 + DtTimeEnd.Minute * 60 + DtTimeEnd.Second;

            //检索方式 0：全部 1：报警检索
            short recType = -1;
            if (GeneralIsCk)
            {
                recType = 0;
            }
            else if (AlarmIsCk)
            {
                recType = 1;
            }

            //检索位置。1：设备 2：存储服务器 4：下载服务器  5：本地服务器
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

            if (locationType == 2)
            {
                _eventAggregator.GetEvent<StorageServerRecordSearchEvent>().Publish(true);
            }
            else
            {
                _eventAggregator.GetEvent<StorageServerRecordSearchEvent>().Publish(false);
            }

            //检索类型。2：录像    4：日志     6:GPS检索
            short fileType = 1;
            if (LogIsCk)
            {
                fileType = 4;
            }
            else if (RecrodIsCk)
            {
                fileType = 2;
            }
            else if (GpsIsCk)
            {
                fileType = 6;
            }

            // An offline device blocks only a device-side search (location 1); server,
            // download-server and local searches go ahead. An unknown device blocks every search.
            if (deviceModel == null || deviceModel.IOnline == 0)
            {
                //服务不在线
                if (locationType == 1 || deviceModel == null)
                {
                    _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                    {
                        WindowType = PopupWindowType.Error,
                        Vm = new SimplePopupDialogViewModel()
                        {
                            Title = ResourceHelper.FindKey("VideoSysTip"),
                            Message = ResourceHelper.FindKey("RecordLOffline"),
                        },
                    });
                    return;
                }
            }

            //检索时默认播放设备视频是否关闭
            _eventAggregator.GetEvent<VideoRecordSearchEvent>().Publish("");

            ShowBusyLoading();

            // deviceModel must not be null here. It is dereferenced for LocalSearch just as for
            // the remote searches.
            if (LocalIsCk)
            {
                //数据库里无法检索本地服务存储的文件
                LocalSearch(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day, beginSec, endSec, recType, fileType);
            }
            else
            {
                // Devices of type DEV_BLACKBOX_JT count as JT here as well as those accepted by
                // CommonHelper.IsJtDev. JT devices always go through ServerSearch, never the dat
                // protocol.
                bool isJtDev = (CommonHelper.IsJtDev(deviceModel.DevType) || deviceModel.DevType == (int)DEVICE_TYPES.DEV_BLACKBOX_JT);

                // SelectBitStreamType is compared to BitStreamTypeData[0] by reference, which
                // works only because Init assigns that same instance. Main stream keeps recType 0
                // or 1. Sub stream maps General to 2, Alarm to 3, and anything else to 4.
                if (SelectBitStreamType == BitStreamTypeData[0])
                {
                    if (GeneralIsCk)
                    {
                        recType = 0;
                    }
                    else if (AlarmIsCk)
                    {
                        recType = 1;
                    }
                }
                else
                {
                    recType = 4;
                    if (GeneralIsCk)
                    {
                        recType = 2;
                    }
                    else if (AlarmIsCk)
                    {
                        recType = 3;
                    }
                }

                if (!isJtDev)
                {

                    // The new dat protocol is used only for recordings searched on the device.
                    // Every other combination falls through to ServerSearch.
                    if (UseNewDat && RecrodIsCk && DevIsCk)
                    {
                        if (this.currRecordDiskType == 0)
                        {
                            // Type codes by category and stream: General is 15 for all streams, 1
                            // for main, 10 for sub. Alarm is 16, 2 and 11. All is 13, 3 and 12.
                            // The starting value is replaced in every branch that issues a search,
                            // and if none of General, Alarm or All is checked, no search is
                            // started here.
                            int type = 13;
                            if (GeneralIsCk)
                            {
                                if (useNewDatSubstreamSearch)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 15;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 1;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 10;
                                    }
                                }
                                else
                                {
                                    type = 1;
                                }
                               
                                // General passes alarm words low=1 and high=0, so only bit 0 is
                                // set. Alarm passes low=uint.MaxValue-1 (0xFFFFFFFE) and
                                // high=uint.MaxValue, so every bit except bit 0 is set. All uses
                                // the defaults of 0xffffffff in both words.
                                SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                    beginSec, endSec, type, this.currRecordDiskType, 0, 1, 0);
                            }
                            else if (AlarmIsCk)
                            {
                                if (useNewDatSubstreamSearch)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 16;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 2;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 11;
                                    }

                                   
                                }
                                else
                                {
                                    type = 2;
                                }
                               
                                SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                    beginSec, endSec, type, this.currRecordDiskType, 0, uint.MaxValue - 1, uint.MaxValue);
                            }
                            else if (AllIsCk)
                            {
                                if (useNewDatSubstreamSearch)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 13;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 3;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 12;
                                    }
                                }
                                else
                                {
                                    type = 3;
                                }
                               
                                SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                    beginSec, endSec, type, this.currRecordDiskType);
                            }
                        }
                        else if (this.currRecordDiskType == 1 || this.currRecordDiskType == 2)
                        {
                            int type = 3;
                            if (GeneralIsCk)
                            {
                                if (useNewDatSubstreamSearch)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 15;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 1;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 10;
                                    }
                                }
                                else
                                {
                                    type = 1;
                                }
                                
                                SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                    beginSec, endSec, type, this.currRecordDiskType, 0, 1, 0);
                            }
                            else if (AlarmIsCk)
                            {
                                if (useNewDatSubstreamSearch)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 16;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 2;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 11;
                                    }
                                }
                                else
                                {
                                    type = 2;
                                }
                                
                                SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                    beginSec, endSec, type, this.currRecordDiskType, 0, uint.MaxValue - 1, uint.MaxValue);
                            }
                            else if (AllIsCk)
                            {
                                if (useNewDatSubstreamSearch)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 13;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 3;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 12;
                                    }
                                }
                                else
                                {
                                    type = 3;
                                }
                               
                                SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                    beginSec, endSec, type, this.currRecordDiskType);
                            }
                        }
                        else if (this.currRecordDiskType == 3)
                        {
                            if (useNewDatSubstreamSearch)
                            {
                                int type = 12;
                                if (GeneralIsCk)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 15;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 1;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 10;
                                    }
                                    
                                   
                                    SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                        beginSec, endSec, type, this.currRecordDiskType, 0, 1, 0);
                                }
                                else if (AlarmIsCk)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 16;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 2;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 11;
                                    }
                                    
                                   
                                    
                                    SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                        beginSec, endSec, type, this.currRecordDiskType, 0, uint.MaxValue - 1, uint.MaxValue);
                                }
                                else if (AllIsCk)
                                {
                                    if (AllStreamCheck)
                                    {
                                        type = 13;
                                    }
                                    else if (MainStreamCheck)
                                    {
                                        type = 3;
                                    }
                                    else if (SubStreamCheck)
                                    {
                                        type = 12;
                                    }
                                   
                                    
                                    SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                        beginSec, endSec, type, this.currRecordDiskType);
                                }
                            }
                            else
                            {
                                int type = 3;
                                if (GeneralIsCk)
                                {
                                    type = 1;
                                    SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                        beginSec, endSec, type, this.currRecordDiskType, 0, 1, 0);

                                }
                                else if (AlarmIsCk)
                                {
                                    type = 2;
                                    SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                        beginSec, endSec, type, this.currRecordDiskType, 0, uint.MaxValue - 1, uint.MaxValue);
                                }
                                else if (AllIsCk)
                                {
                                    type = 3;
                                    SearchFileDatSystem(deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day,
                                        beginSec, endSec, type, this.currRecordDiskType);
                                }
                            }
                           
                        }

                    }
                    else
                    {
                        ServerSearch(locationType, deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day, beginSec, endSec, recType, fileType, isJtDev);
                    }

                }
                else
                {
                    ServerSearch(locationType, deviceModel.DevID, ChannelIndex, DtTime.Year, DtTime.Month, DtTime.Day, beginSec, endSec, recType, fileType, isJtDev);
                }
            }
        }

        private void OnCheckedAlarm(string val, bool isChecked)
        {
            // The entry with value "0" is exclusive: checking it clears every other entry, and
            // checking any other entry clears it.
            if (val == "0" & isChecked)
            {
                foreach (var item in AlarmTypes)
                {
                    if (!string.Equals(item.Value, "0"))
                    {
                        item.IsChecked = false;
                    }
                }
            }
            if (!string.Equals(val, "0") & isChecked)
            {
                AlarmTypes.FirstOrDefault(x => string.Equals(x.Value, "0")).IsChecked = false;
            }
            // The selected list is rebuilt from scratch on every toggle, so it always matches the
            // checkboxes.
            LsSeclectAlarm.Clear();
            foreach (var item in AlarmTypes)
            {
                if (item.IsChecked)
                {
                    LsSeclectAlarm.Add(Convert.ToInt32(item.Value));
                }
            }
        }

        private void InitAlarmType()
        {
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = true,
                Name = ResourceHelper.FindKey("Record_AllAlarm"),
                Value = ((int)RECORDTYPE.RECORD_ALL).ToString(),
                OnChecked = OnCheckedAlarm
            });
            // The initial state matches the first entry being checked.
            LsSeclectAlarm.Add((int)RECORDTYPE.RECORD_ALL);
            SelectAlarmType = ResourceHelper.FindKey("Record_AllAlarm");
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO1Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO1).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO2Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO2).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO3Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO3).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO4Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO4).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO5Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO5).ToString(),
                OnChecked = OnCheckedAlarm
            });

            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO6Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO6).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO7Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO7).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_IO8Alarm"),
                Value = ((int)RECORDTYPE.RECORD_IO8).ToString(),
                OnChecked = OnCheckedAlarm
            });

            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_Alarm25"),
                Value = ((int)RECORDTYPE.RECORD_IO9).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_Alarm22"),
                Value = ((int)RECORDTYPE.RECORD_IO10).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_Alarm23"),
                Value = ((int)RECORDTYPE.RECORD_IO11).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_Alarm24"),
                Value = ((int)RECORDTYPE.RECORD_IO12).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_Alarm27"),
                Value = ((int)RECORDTYPE.RECORD_IO13).ToString(),
                OnChecked = OnCheckedAlarm
            });
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("Record_Alarm28"),
                Value = ((int)RECORDTYPE.RECORD_IO14).ToString(),
                OnChecked = OnCheckedAlarm
            });

            //移动侦测
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("AlarmTypeMotionDetect"),
                Value = ((int)RECORDTYPE.RECORD_IO15).ToString(),
                OnChecked = OnCheckedAlarm
            });

            //摄像头遮挡
            AlarmTypes.Add(new CheckKeyValueModel()
            {
                IsChecked = false,
                Name = ResourceHelper.FindKey("AI_alarm_camera_occlusion"),
                Value = ((int)RECORDTYPE.RECORD_IO16).ToString(),
                OnChecked = OnCheckedAlarm
            });
        }

        private void Init()
        {
            timerSearch = new Timer();
            timerSearch.Elapsed += Timer_Elapsed;
            timerSearch.AutoReset = true;
            // 50000 ms gives a 50-second search timeout. AutoReset would repeat it, but
            // HideBusyLoading disables the timer when results or an end message arrive.
            timerSearch.Interval = 50000;

            BitStreamTypeData = new List<KeyValueModel>() {
                new KeyValueModel()
                {
                    Value = "0",
                    Name = ResourceHelper.FindKey("Ftp_MainStream")
                },
                new KeyValueModel()
                {
                    Value = "1" ,
                    Name = ResourceHelper.FindKey("Ftp_SubStream")
                }
            };

            // This exact instance must stay selected for the main-stream comparison in
            // SearchRecFile.
            SelectBitStreamType = BitStreamTypeData[0];

            RecordDays = new ObservableCollection<DateTime>();
            AlarmTypes = new ObservableCollection<CheckKeyValueModel>();
            InitAlarmType();

            // These setters cascade into the visibility properties, so the defaults are assigned
            // after the alarm list and stream list exist.
            DevIsCk = true;
            RecrodIsCk = true;
            AllIsCk = true;

            SelDevCommand = new DelegateCommand(OnShowDeviceDialog);
            SearchCommand = new DelegateCommand(SearchRecFile);
            StandardOptionCommand = new DelegateCommand(SetStandardOption);
            SetFtpTaskCommand = new DelegateCommand(SetFtpTask);
            this.LoadedCommand = new DelegateCommand(OnLoad);
            _eventAggregator.GetEvent<RemoteVideoReplayEvent>().Subscribe((data) =>
            {
                _eventAggregator.GetEvent<VideoRecordSearchEvent>().Publish("");

                var obj = data;
                // A track replay sets a window around the clicked time. With offset 60 and
                // duration 120, a start of 10:30 gives 09:30 to 11:30.
                DtTime = obj.StartTime.Date;
                this.DtTimeBegin = obj.StartTime;
                this.DtTimeEnd = obj.EndTime;
                this.defSelectDev = obj.DevId;

                if (_appSettingService.GetAppSettingByKey("ShowTrackVideoSearchConfig") == "1")
                {
                    var searchOffset = Convert.ToInt32(_appSettingService.GetAppSetting("RECCONFIG", "TrackRecordSearchOffset", 60.ToString()));
                    var searchDuration = Convert.ToInt32(_appSettingService.GetAppSetting("RECCONFIG", "TrackRecordSearchDuration", 120.ToString()));

                    // If moving back by the offset lands on a different day than the end time (for
                    // example, a start of 00:30), the window instead starts at midnight of the
                    // end's day and lasts the duration, giving 00:00 to 02:00.
                    if (this.DtTimeEnd.Day != this.DtTimeBegin.AddMinutes(searchOffset * (-1)).Day)
                    {
                        this.DtTimeBegin = Convert.ToDateTime(this.DtTimeEnd.ToString("yyyy-MM-dd 00:00:00"));
                        this.DtTimeEnd = this.DtTimeBegin.AddMinutes(searchDuration);
                    }
                    else
                    {
                        this.DtTimeBegin = this.DtTimeBegin.AddMinutes(searchOffset * (-1));
                        this.DtTimeEnd = this.DtTimeBegin.AddMinutes(searchDuration);

                        // A window that spills into the next day or month is clipped to 23:59:59
                        // of the begin day. For example, 23:00 plus 120 minutes is clipped to
                        // 23:59:59.
                        if ((this.DtTimeEnd.Day > this.DtTimeBegin.Day || this.DtTimeEnd.Month > this.DtTimeBegin.Month))
                        {
                            this.DtTimeEnd = Convert.ToDateTime(this.DtTimeBegin.ToString("yyyy-MM-dd 23:59:59"));
                        }

                    }
                }
                else
                {
                    // Without the track setting, the search runs from the replay start to the end
                    // of that day.
                    this.DtTimeBegin = obj.StartTime;
                    this.DtTimeEnd = Convert.ToDateTime(this.DtTimeBegin.ToString("yyyy-MM-dd 23:59:59"));
                }



                DeviceModel model = DeviceManager.Instance.GetDevice(data.DevId);
                if (model != null)
                {
                    this.DevId = obj.DevId;
                    this.DevLicensePlate = model.VechileNo;
                    if (CommonHelper.IsJtDev(DeviceManager.Instance.GetDevice(DevId).DevType))
                    {
                        JTOptionsVisual = Visibility.Visible;
                    }
                    else
                    {
                        JTOptionsVisual = Visibility.Collapsed;
                        CanGeneralCk = true;
                    }

                    SearchRecFile();
                }
                else
                {
                    // An unknown device clears the selection and opens the device picker instead
                    // of searching.
                    this.DevId = String.Empty;
                    this.DevLicensePlate = String.Empty;
                    SelDevCommand.Execute();
                }
            }, ThreadOption.UIThread);

            this._eventAggregator.GetEvent<WebSocketInitializedEvent>().Subscribe((success) =>
            {
                if (success)
                {
                    this.JTPanelVisual = Visibility.Visible;
                }
                else
                {
                    this.JTPanelVisual = Visibility.Collapsed;
                }
            }, ThreadOption.UIThread, true);


            _eventAggregator.GetEvent<DataEvent>().Subscribe((data) =>
            {
                // Only module 19 opens the FTP task dialog. This view model itself publishes
                // DataEvent with module 1, which this filter ignores.
                if (data.Module == (int)DataEventEnum.CustomAddFTPTask)
                {
                    atv = new AddFtpTaskDevView();
                    // Module 19 payloads must carry a VideoFileModel, otherwise this cast throws.
                    var videoObj = (VideoFileModel)data.Obj;

                    string startTime = videoObj.StrStartTime;
                    string endTime = videoObj.StrEndTime;
                    var context = (AddFtpTaskDevViewMode)atv.DataContext;
                    context.BeginTime = Convert.ToDateTime(startTime);
                    context.EndTime = Convert.ToDateTime(endTime);
                    // The dialog's channel index is one-based, so channel 0 shows as 1. It is
                    // converted back to zero-based when the job is built.
                    context.ChanSelectIndex = (videoObj.Chnanel + 1);
                    ((AddFtpTaskDevViewMode)atv.DataContext).OnSave += (a) =>
                    {
                        JT_FTP_DOWNLOAD_JOB_ITEM item = new JT_FTP_DOWNLOAD_JOB_ITEM();
                        var vm = ((AddFtpTaskDevViewMode)atv.DataContext);
                        item.lluAlarm = vm.lluAlarm;
                        item.stStartTime = SYSTEMTIME.GetSYSTEMTIME(((AddFtpTaskDevViewMode)atv.DataContext).BeginTime);
                        item.stEndTime = SYSTEMTIME.GetSYSTEMTIME(((AddFtpTaskDevViewMode)atv.DataContext).EndTime);
                        // default；
                        item.szStorageServerIDNO = "s1";
                        item.szDevIDNO = videoObj.DevIDNO;
                        item.szPlate = DevLicensePlate;
                        item.ucResourceType = (byte)vm.CbxStoreIndex; //和流媒体客户端程序一致；
                        item.ucStreamType = (byte)vm.CbxStreamIndex;//和流媒体客户端程序一致；
                        item.ucStorage = (byte)vm.CbxStoreIndex;//和流媒体客户端程序一致；
                        item.ucChannel = Convert.ToSByte((vm.ChanSelectIndex - 1).ToString());
                        item.uID = 0;

                        // The network choice is a bit set: Wi-Fi adds 1, LAN adds 2, 3G/4G adds 4.
                        // For example, Wi-Fi plus 4G gives 5.
                        item.ucNetworkSelected = 0;
                        if (vm.ChkWifi)
                        {
                            item.ucNetworkSelected = 1;
                        }
                        if (vm.ChkLan)
                        {
                            item.ucNetworkSelected = (byte)(item.ucNetworkSelected + 2);
                        }
                        if (vm.Chk3_4G)
                        {
                            item.ucNetworkSelected = (byte)(item.ucNetworkSelected + 4);
                        }

                        var handle = this.GetHandle();
                        NetApi.FUNDownDataCB callback = new NetApi.FUNDownDataCB(SaveFtpTaskRes);
                        // The FTP result delegate is kept in LsFUNDownDataCBRes for the same
                        // reason: the native side calls SaveFtpTaskRes after this method returns.
                        LsFUNDownDataCBRes.Add(callback);
                        int more = 0;
                        if (mediaService.SFMCAddFtpTask1078(ref item, handle, callback, ref more, 1, 1) == (int)MEDIA_NET_ERROR.MEDIA_NET_ERR_SUCCESS)
                        {
                            // The dialog is hidden once the request is sent. SaveFtpTaskRes closes
                            // it only when the server reports ucError 0.
                            atv.Hide();
                        }
                    };
                    atv.ShowDialog();
                }
            });

            if (UserPrivilegeManager.Instance.HasXmlPermission("config.recordSubCodeStream"))
            {
                BitStreamTypeVisual = Visibility.Visible;
            }
        }

        private void SaveFtpTaskRes(int ntype, IntPtr intpDate, IntPtr intpUser)
        {
            // The callback receives other command types too. Only the FTP job-add reply is read as
            // JT_FTP_DOWNLOAD_JOB_ADD_RESP.
            if (ntype != (int)UserCommand.CommandType.SFM_CMD_FTP_DOWNLOAD_JOB_ADD)
            {
                return;
            }

            var model = (JT_FTP_DOWNLOAD_JOB_ADD_RESP)Marshal.PtrToStructure(intpDate, typeof(JT_FTP_DOWNLOAD_JOB_ADD_RESP));

            if (model.ucError == 0)
            {
                // This runs on a native callback thread, so the window is closed through the
                // application dispatcher.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (atv != null)
                    {
                        atv.Close();
                    }
                });
                ShowTip(ResourceHelper.FindKey("Ftp_AddSucess"));
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("Ftp_AddFai"));
            }
        }

        private void SetStandardOption()
        {
            CommonHelper.IsOnwerMap = false;
            stand = new StandardOptionView();
            ((StandardOptionViewModel)stand.DataContext).OnConfirm -= OnConfirm;
            ((StandardOptionViewModel)stand.DataContext).OnConfirm += OnConfirm;
            stand.Visibility = Visibility.Visible;
            stand.ShowDialog();
        }

        private void OnConfirm(StandardOptionViewModel Vm)
        {
            // The confirmed options are kept and later read by ServerSearch to build the JT
            // audio/video, stream, storage and alarm filters.
            CurrStandardOptionViewModel = Vm;
            if (stand != null)
            {
                stand.Hide();
            }

        }

        private void OnLoad()
        {
            if (AppHelper.Instance.GetSvrVersion() >= ConstDefExt.SupportRecordingDate)
            {
                this.RecTalkbackVisual = Visibility.Visible;
            }

            if (_appGlobalData.AppVersion >= 8240424)
            {
                ShowGpsType = _appGlobalData.EnableSelriZaGpsSearch;
            }

            // INVALID_GPS_TIME1 marks a time that was never set. The first load defaults the
            // search to today, 00:00:00 to 23:59:59.
            if (DtTime == ConstDef.INVALID_GPS_TIME1)
            {
                DtTime = DateTime.Now;
                DtTimeBegin = new DateTime(DtTime.Year, DtTime.Month, DtTime.Day, 0, 0, 0);
                DtTimeEnd = new DateTime(DtTime.Year, DtTime.Month, DtTime.Day, 23, 59, 59);
            }
        }

        private void SetFtpTask()
        {
            CommonHelper.IsOnwerMap = false;
            SetFtpTaskConfig a = new SetFtpTaskConfig();
            a.ShowDialog();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer fires on a thread-pool thread, so the timeout handling is posted to the UI
            // thread.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.HideBusyLoading();
                this.ShowTip(ResourceHelper.FindKey("SearchTimeout"));
                StopSearchDate();
            });
        }

        #region Command
        public DelegateCommand SelDevCommand
        {
            get;
            private set;
        }
        public DelegateCommand SearchCommand
        {
            get;
            private set;
        }
        public DelegateCommand StandardOptionCommand
        {
            get;
            private set;
        }
        public DelegateCommand SetFtpTaskCommand
        {
            get;
            private set;
        }
        public DelegateCommand LoadedCommand
        {
            get;
            private set;
        }

        private void OnShowDeviceDialog()
        {
            CommonHelper.IsOnwerMap = false;
            this.IsClearSelectDays = false;
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = false,
                ShowChannels = true,
                SelectBothDeviceAndChannel = true,
                DefSelectDev = this.defSelectDev,
                FilterDevType = (int)DEVICE_TYPES.DEV_HDVR,
                Callback = (p) =>
                {
                    var firstOrDefault = p.FirstOrDefault();
                    if (firstOrDefault == null)
                    {
                        return;
                    }

                    // The dialog result is trusted to name a known device. supportDiskTypeSearch
                    // and UseNewDat are recomputed from it on every pick.
                    deviceModel = DeviceManager.Instance.GetDevice(firstOrDefault.NodeId.ToString());

                    // Disk-type search needs app version 8230401 or later, device support, and
                    // RECCONFIG/DisableDiskTypeSearch not set to "1".
                    supportDiskTypeSearch = _appGlobalData.AppVersion >= 8230401 && deviceModel.SupportDiskTypeSearch && !DisabeDiskTypeSearch;

                    // Command version 2 enables the new dat search on any server. Version 1 needs
                    // server version 8231205 or later.
                    UseNewDat = (AppHelper.Instance.GetSvrVersion() >= 8231205 && deviceModel.RecSearchCmdVer == 1)
                                    || deviceModel.RecSearchCmdVer == 2;

                    //新的dat支持检索码率
                    useNewDatSubstreamSearch = deviceModel.RecSearchCmdVer == 2;

                    if (UseNewDat && supportDiskTypeSearch)
                    {
                        //新dat系统指令支持介质检索，跟随旧检索协议一致，需要视频服务器是最新版本或者dat开关打开
                        //同时是旧协议的同样需要满足支持介质检索的才可以查看存储介质
                        supportDiskTypeSearch = true;
                    }
                    else
                    {
                        useNewDatSubstreamSearch = false;
                        UseNewDat = false;
                        deviceModel.RecSearchCmdVer = 0;
                    }

                    StreamTypeVisual = useNewDatSubstreamSearch ? Visibility.Visible : Visibility.Collapsed;

                    if (_appGlobalData.EnableSelriZaGpsSearch)
                    {
                        DiskTypeVisual = Visibility.Collapsed;
                        DiskAllCheck = true;
                    }
                    else
                    {
                        DiskTypeVisual = supportDiskTypeSearch ? Visibility.Visible : Visibility.Collapsed;
                    }

                    if (CommonHelper.IsJtDev(deviceModel.DevType))
                    {
                        JTOptionsVisual = Visibility.Visible;
                    }
                    else
                    {
                        JTOptionsVisual = Visibility.Collapsed;
                        CanGeneralCk = true;

                        if (!DevIsCk)
                        {
                            VisualLogCk = Visibility.Collapsed;
                        }
                        else
                        {
                            VisualLogCk = Visibility.Visible;
                        }
                    }

                    // A channel node sets DevId to "deviceId(channelName)". Every consumer strips
                    // the text from the first '(' to get the device id back. A device node uses
                    // channel -1, meaning all channels.
                    if (firstOrDefault is ChannelNode)
                    {
                        var cn = (ChannelNode)firstOrDefault;
                        ChannelIndex = (int)cn.ChannelIndex;
                        DevId = cn.ParentNode.NodeId + "(" + cn.NodeName + ")";
                        DevLicensePlate = cn.ParentNode.NodeName + "(" + cn.NodeName + ")";
                    }
                    else
                    {
                        ChannelIndex = -1;
                        DevId = firstOrDefault.NodeId;
                        DevLicensePlate = firstOrDefault.NodeName;
                    }

                    // The dat calendar query needs only the device checkbox. The older query also
                    // needs the recording checkbox.
                    if (!CommonHelper.IsJtDev(deviceModel.DevType) && deviceModel.RecSearchCmdVer >= 1)
                    {
                        if (deviceModel.IOnline == 1 && DevIsCk)
                        {
                            //日历检索选择年月查询
                            SearchRecordDatDays(DevId, DateTime.Now.Year, DateTime.Now.Month);
                        }
                    }
                    else
                    {
                        if (deviceModel.IOnline == 1 && DevIsCk && RecrodIsCk)
                        {
                            //日历检索选择年月查询
                            SearchRecordDays(DevId, DateTime.Now.Year, DateTime.Now.Month);
                        }
                    }

                }
            });
        }
        private void SelectDev(string devId)
        {
            // When noticeSelectDev is false, external device selections are ignored entirely.
            if (!this.noticeSelectDev)
            {
                return;
            }

            deviceModel = DeviceManager.Instance.GetDevice(devId);
            if (deviceModel == null)
            {
                return;
            }

            // This path ignores DisabeDiskTypeSearch, and it decides UseNewDat only from server
            // version and command version 1 or 2, unlike the selection-dialog callback.
            supportDiskTypeSearch = _appGlobalData.AppVersion >= 8230401 && deviceModel.SupportDiskTypeSearch;

            DiskTypeVisual = supportDiskTypeSearch ? Visibility.Visible : Visibility.Collapsed;

            if (CommonHelper.IsJtDev(deviceModel.DevType) || deviceModel.DevType == (int)DEVICE_TYPES.DEV_BLACKBOX_JT)
            {
                JTOptionsVisual = Visibility.Visible;
            }
            else
            {
                JTOptionsVisual = Visibility.Collapsed;
                CanGeneralCk = true;
                if (!DevIsCk)
                {
                    VisualLogCk = Visibility.Collapsed;
                }
                else
                {
                    VisualLogCk = Visibility.Visible;
                }
            }

            DevId = devId;

            DevLicensePlate = DeviceManager.Instance.GetDevice(devId).DevName;

            UseNewDat = AppHelper.Instance.GetSvrVersion() >= ConstDefExt.SupportRecordDat
                && (deviceModel.RecSearchCmdVer == 1 || deviceModel.RecSearchCmdVer == 2);

            if (deviceModel.IOnline == 1 && DevIsCk && RecrodIsCk)
            {
                if (deviceModel.RecSearchCmdVer == 1 && UseNewDat)
                {
                    //日历检索选择年月查询
                    SearchRecordDatDays(DevId, DateTime.Now.Year, DateTime.Now.Month);
                }
                else
                {
                    //日历检索选择年月查询
                    SearchRecordDays(DevId, DateTime.Now.Year, DateTime.Now.Month);
                }

            }
        }

        void SearchRecordDatDays(string devId, int year, int month)
        {
            // Any calendar search still open is stopped and closed first, so the shared
            // searchHandel can be reopened for the new month.
            StopSearchDate();

            currMonth = month;
            currYear = year;

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.IsClearSelectDays = true;
            });

            if (devId.Contains("("))
            {
                devId = devId.Split('(')[0];
            }

            ShowBusyLoading(ResourceHelper.FindKey("RecordSearchCalendar"));

            int sType = (int)STREAM_TYPE.MEDIA_STREAM_TYPE_APP;

            mediaService.SFOpenSrchFile(ref searchHandel, devId, sType, (int)RECORD_SEARCH_TYPE.RECORD_SEARCH);
            dateSearchHandel = searchHandel;

            FUNMsgRecDateCB mm = new FUNMsgRecDateCB(FunMsgRecDate);
            // Each delegate handed to native code goes into a list so the garbage collector cannot
            // reclaim it while the library still holds the function pointer. Removing these lists
            // lets a later callback reach a collected delegate.
            lsFUNMsgRecData.Add(mm);

            FUNDataCBDatDate fuD = new FUNDataCBDatDate(FunMsgRecDatDate);
            lsFuncData.Add(fuD);

            // The month number travels to the native side as the user pointer, not as an address.
            // FunMsgRecDate reads it back with (int)intP, so searching March passes IntPtr(3) and
            // builds days in month 3.
            IntPtr usr = new IntPtr(month);
            FUNMsgCBTwo cbTwo = new FUNMsgCBTwo(SearchDateMsg);
            LsfuncRecDataCB.Add(cbTwo);
            MediaNetLIB.NETMEDIA_SFSetSearchMsgCB(searchHandel, this.GetHandle(), cbTwo);

            MediaNetLIB.NETMEDIA_SFSetSearchDataCB(searchHandel, usr, fuD);

            // The year and month select the calendar page. The trailing arguments are passed as
            // fixed values.
            MediaNetLIB.NETMEDIA_SFStartSearchRecDateDatSystem(searchHandel, year, month, (int)(RECORD_SAMPLING_TYPE.SAMPLING_YEAR_MONTH_DAY), 0, 2, 1);
        }

        private void FunMsgRecDatDate(IntPtr data, int nDataLen, int nDataType, IntPtr pUsr)
        {
            // PtrToStringAnsi reads up to the first null byte, so the text is cut back to
            // nDataLen, the length the library reports.
            var jsonRes = Marshal.PtrToStringAnsi(data).Substring(0, nDataLen);

            var recDate = JsonHelper.DeserializeJsonToObject<RecordDateModel>(jsonRes);

            if (recDate.Result == (int)CMD_RESULT.CR_SUCC)
            {
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // The first record's mainRec carries the same day bitmask that FunMsgRecDate
                    // receives directly. A mask of zero means no day has recordings, and only the
                    // busy indicator is cleared.
                    var mainDay = recDate.lsRecDate[0].mainRec;

                    //空数组情况
                    if (mainDay == 0)
                    {
                        HideBusyLoading();
                        return;
                    }
                    ObservableCollection<DateTime> result = new ObservableCollection<DateTime>();
                    this.lsRecordDate.Clear();
                    // Only bits 0 to 30 are read, one per possible day of a month. Bit 31 is never
                    // looked at.
                    for (int i = 0; i < 31; i++)
                    {
                        if (this.GetDay(mainDay, i))
                        {
                            result.Add(new DateTime(currYear, currMonth, i + 1, 0, 0, 0));
                            this.lsRecordDate.Add(new DateTime(currYear, currMonth, i + 1, 0, 0, 0));
                            this.RecordDays.Add(new DateTime(currYear, currMonth, i + 1, 0, 0, 0));
                        }

                    }

                    // The freshly built collection replaces RecordDays, so the days added to the
                    // old collection above are discarded along with it.
                    RecordDays = result;

                    HideBusyLoading();
                });
            }
        }

        void SearchRecordDays(string devId, int year, int month)
        {
            //日历检索权限
            if (!UserPrivilegeManager.Instance.HasXmlPermission("config.recordCalendar"))
            {
                return;
            }

            if (AppHelper.Instance.GetSvrVersion() < ConstDefExt.SupportRecordingDate)
            {
                return;
            }

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
           {
               this.IsClearSelectDays = true;
           });

            if (devId.Contains("("))
            {
                devId = devId.Split('(')[0];
            }

            var device = DeviceManager.Instance.GetDevice(devId);
            currYear = year;

            ShowBusyLoading(ResourceHelper.FindKey("RecordSearchCalendar"));

            int sType = (int)STREAM_TYPE.MEDIA_STREAM_TYPE_APP;

            mediaService.SFOpenSrchFile(ref searchHandel, devId, sType, (int)RECORD_SEARCH_TYPE.RECORD_SEARCH);
            dateSearchHandel = searchHandel;

            FUNMsgRecDateCB mm = new FUNMsgRecDateCB(FunMsgRecDate);
            lsFUNMsgRecData.Add(mm);

            IntPtr usr = new IntPtr(month);
            FUNMsgCBTwo cbTwo = new FUNMsgCBTwo(SearchDateMsg);
            LsfuncRecDataCB.Add(cbTwo);
            MediaNetLIB.NETMEDIA_SFSetSearchMsgCB(searchHandel, this.GetHandle(), cbTwo);

            MediaNetLIB.NETMEDIA_SFSetSearchRecDateCB(searchHandel, usr, mm);

            // JT devices use the 1078 date query for normal recordings. Others use the generic
            // query.
            if (CommonHelper.IsJtDev(device.DevType))
            {
                MediaNetLIB.NETMEDIA_SFStartSearchRecFileDate1078(searchHandel, year, month, (int)REC_TYPE.REC_NORMAL);
            }
            else
            {
                MediaNetLIB.NETMEDIA_SFStartSearchRecDate(searchHandel, year, month, -1, 0);
            }
        }

        void StopSearchDate()
        {
            // A handle of 0 means no calendar search is open. It is reset after closing so the
            // handle is never closed twice.
            if (searchHandel != 0)
            {
                MediaNetLIB.NETMEDIA_SFStopSearchFile(searchHandel);
                MediaNetLIB.NETMEDIA_SFCloseSearchFile(searchHandel);
                searchHandel = 0;
            }
        }


        /// <summary>
        /// Any message on the calendar search ends it by stopping and closing the handle, unless
        /// the handle has since been reused by another search.
        /// </summary>
        private void SearchDateMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                //服务停止
                if (searchHandel == dateSearchHandel)
                {
                    StopSearchDate();
                }
            });
        }

        private void FunMsgRecDate(uint data, IntPtr intP)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
             {
                 //空数组情况
                 if (data == 0)
                 {
                     HideBusyLoading();
                     return;
                 }
                 ObservableCollection<DateTime> result = new ObservableCollection<DateTime>();
                 this.lsRecordDate.Clear();
                 for (int i = 0; i < 31; i++)
                 {
                     if (this.GetDay(data, i))
                     {
                         result.Add(new DateTime(currYear, (int)intP, i + 1, 0, 0, 0));
                         this.lsRecordDate.Add(new DateTime(currYear, (int)intP, i + 1, 0, 0, 0));
                         this.RecordDays.Add(new DateTime(currYear, (int)intP, i + 1, 0, 0, 0));
                     }

                 }

                 RecordDays = result;

                 HideBusyLoading();
             });
        }

        private void ShowBusyLoading(string msg)
        {
            timerSearch.Enabled = true;

            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = true;
                LoadingText = msg;
            });
        }

        /// <summary>
        /// Bit n of the 32-bit mask marks day n+1 of the month. For example, mask 0x5 has bits 0
        /// and 2 set, so days 1 and 3 have recordings.
        /// </summary>
        private bool GetDay(uint data, int day)
        {
            if (((data >> day) & (uint)1) == (uint)1)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Search
        private void ShowBusyLoading()
        {
            timerSearch.Enabled = true;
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
            timerSearch.Enabled = false;
        }

        public void LocalSearch(string devID, int chn, int year, int month, int day, int beginSec, int endSec, int recType, int fileType)
        {
            // The channel is kept for SearchDataLocal, which drops files from other channels. -1
            // accepts all channels.
            localSearchChn = chn;

            obcGpsFile.Clear();
            obcVFile.Clear();

            if (fileType == (int)FILE_CONDITION.FILE_TYPE_GENERAL)
            {
                HideBusyLoading();

                var dataPath = _appSettingService.GetAppSetting("CONFIG", "DOWNPATH", "");
                if (string.IsNullOrEmpty(dataPath))
                {
                    dataPath = _appSettingService.GetAppSetting("CONFIG", "IMGPATH", "");
                }

                if (string.IsNullOrEmpty(dataPath) || !Directory.Exists(dataPath))
                {
                    this.NoData();
                    return;
                }

                // The device folder is the first subfolder whose name contains "(devID)". For
                // example, "Truck7(10001)" matches devID 10001.
                var matchDir = Directory.GetDirectories(dataPath)
                    ?.FirstOrDefault(d => d.Contains($"({devID})"));
                if (matchDir == null)
                {
                    this.NoData();
                    return;
                }

                // The date folder is named yyyy-MM-dd with zero padding, so month 3 and day 5 give
                // "-03-05".
                string timeSpan = $"{year}-{month:d2}-{day:d2}";
                var timeFolder = System.IO.Path.Combine(matchDir, timeSpan);

                int index = DevId.IndexOf("(");
                string devId = DevId;
                if (index != -1)
                {
                    devId = DevId.Substring(0, index);
                }
                var devModel = DeviceManager.Instance.GetDevice(devId);

                if (System.IO.Directory.Exists(timeFolder))
                {
                    Directory.GetFiles(timeFolder).ToList()
                        .Where(file => IsMatchSearchTime(file, new DateTime(year, month, day).Add(this.DtTimeBegin.TimeOfDay), new DateTime(year, month, day).Add(this.DtTimeEnd.TimeOfDay), chn)).ToList()
                        .ForEach((file) =>
                        {
                            var videoFileModel = ConvertToModel(file, chn, devModel);
                            if (videoFileModel != null)
                            {
                                obcVFile.Add(videoFileModel);
                            }
                        });
                }

                // Results are published only when at least one file matched. An empty result
                // publishes nothing here.
                if (obcVFile.Any())
                {
                    short tmpFileType = (int)FILE_CONDITION.FILE_TYPE_GENERAL;
                    if (RecrodIsCk)
                    {
                        tmpFileType = (int)FILE_CONDITION.FILE_TYPE_RECORD;
                    }
                    else if (LogIsCk)
                    {
                        tmpFileType = (int)FILE_CONDITION.FILE_TYPE_LOG;
                    }
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                    {
                        Module = (int)DataEventEnum.UI,
                        Code = (int)UIDataEnum.视频树View_加载视频结束,
                        CodeValue = tmpFileType,
                        Obj = obcVFile,
                        ExtendObj = obcGpsFile,
                    });
                    return;
                }
            }
            else if (fileType == (int)FILE_CONDITION.FILE_TYPE_RECORD)
            {
                IRecCtrlService tmpService = ServiceLocator.Current.GetInstance<IRecCtrlService>();
                // A previous local search handle is stopped before a new one is opened into the
                // same field.
                if (localHandel != 0)
                {
                    tmpService.StopLocalSearch(localHandel);
                }
                tmpService.OpenLocalSearchHandle(ref localHandel);
                //设置回调
                FUNSearchMsgCB callback = new FUNSearchMsgCB(SearchMsg);
                LsfUNSearchMsgCB.Add(callback);
                tmpService.SetLocalSearchMsgCB(localHandel, this.GetHandle(), callback);
                FUNSearchData searchData = new FUNSearchData(SearchDataLocal);
                LsfUnSearchData.Add(searchData);
                tmpService.SetLocalSearchDataCB(localHandel, this.GetHandle(), searchData);
                DeviceModel device = DeviceManager.Instance.GetDevice(devID);
                // The local search is keyed by the device's DevNameID, not by its DevID.
                tmpService.StartLocalSearch(localHandel, device.DevNameID, chn, year, month, day, beginSec, endSec, recType);

                // Local recordings are looked up under GetLogDownDir's folder. Files found on disk
                // are added to the same list the native callback fills.
                var downPath = _appSettingService.GetAppSetting("CONFIG", "DOWNPATH", "");
                if (fileType == (int)FILE_CONDITION.FILE_TYPE_RECORD)
                {
                    downPath = GetLogDownDir();
                }

                int index = DevId.IndexOf("(");
                string devId = DevId;
                if (index != -1)
                {
                    devId = DevId.Substring(0, index);
                }
                var devModel = DeviceManager.Instance.GetDevice(devId);

                string timeSpan = $"{year}-{month:d2}-{day:d2}";
                if (string.IsNullOrEmpty(downPath) || !Directory.Exists(downPath))
                {
                    return;
                }
                var matchDir =
                    System.IO.Directory.GetDirectories(downPath)?.FirstOrDefault(d => d.Contains($"({devID})"));
                if (string.IsNullOrEmpty(matchDir))
                {
                    return;
                }

                var timeFolder = System.IO.Path.Combine(matchDir, timeSpan);
                this.SearchLocalFileByDisk(timeFolder, devModel, chn, (int)FILE_CONDITION.FILE_TYPE_RECORD);
            }
            else if (fileType == (int)FILE_CONDITION.FILE_TYPE_LOG)
            {
                HideBusyLoading();

                var dataPath = _appSettingService.GetAppSetting("CONFIG", "DOWNPATH", "");
                if (fileType == (int)FILE_CONDITION.FILE_TYPE_LOG)
                {
                    dataPath = GetLogDownDir();
                }

                if (string.IsNullOrEmpty(dataPath) || !Directory.Exists(dataPath))
                {
                    this.NoData();
                    return;
                }

                var matchDir = Directory.GetDirectories(dataPath)
                    ?.FirstOrDefault(d => d.Contains($"({devID})"));
                if (matchDir == null)
                {
                    this.NoData();
                    return;
                }

                string timeSpan = $"{year}-{month:d2}-{day:d2}";
                var timeFolder = System.IO.Path.Combine(matchDir, timeSpan);

                int index = DevId.IndexOf("(");
                string devId = DevId;
                if (index != -1)
                {
                    devId = DevId.Substring(0, index);
                }
                var devModel = DeviceManager.Instance.GetDevice(devId);
                SearchLocalFileByDisk(timeFolder, devModel, chn, (int)FILE_CONDITION.FILE_TYPE_LOG);


                // Logs have two roots: the configured download folder and the most recently
                // written GPS_DOWNLOAD\DOWNLOAD_FILE on any drive. The second is scanned only when
                // it differs, and files already listed by path are skipped.
                var downPathBase = GetLogDownDir(true);
                if (!string.IsNullOrEmpty(downPathBase) && dataPath != downPathBase)
                {
                    //默认日志有两个检索路径
                    var baseMatchDir =
                        System.IO.Directory.GetDirectories(downPathBase)?.FirstOrDefault(d => d.Contains($"({devID})"));
                    if (baseMatchDir != null)
                    {
                        var timeFolderDefault = System.IO.Path.Combine(baseMatchDir, timeSpan);
                        SearchLocalFileByDisk(timeFolderDefault, devModel, chn, (int)FILE_CONDITION.FILE_TYPE_LOG);
                    }
                }

                if (obcVFile.Any())
                {
                    short tmpFileType = (int)FILE_CONDITION.FILE_TYPE_LOG;
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                    {
                        Module = (int)DataEventEnum.UI,
                        Code = (int)UIDataEnum.视频树View_加载视频结束,
                        CodeValue = tmpFileType,
                        Obj = obcVFile,
                        ExtendObj = obcGpsFile,
                    });
                    return;
                }
                else
                {
                    this.NoData();
                    return;
                }
            }
        }

        private void SearchLocalFileByDisk(string path, DeviceModel devModel, int chn, int fileType)
        {
            try
            {
                if (System.IO.Directory.Exists(path))
                {
                    Directory.GetFiles(path).ToList().ForEach((file) =>
                    {
                        if (fileType == (int)FILE_CONDITION.FILE_TYPE_LOG)
                        {
                            // In the log scan, any file that is not a picture or video extension
                            // counts as a log.
                            if (!file.ToLower().EndsWith(".jpg")
                                && !file.ToLower().EndsWith(".avi")
                            && !file.ToLower().EndsWith(".grec")
                            && !file.ToLower().EndsWith(".mp4")
                            && !file.ToLower().EndsWith(".dat")
                            )
                            {
                                var videoFileModel = ConvertLoaclLogFileToModel(file, chn, devModel);
                                if (videoFileModel != null)
                                {
                                    videoFileModel.DownTypeInt = (int)FILE_CONDITION.FILE_TYPE_LOG;

                                    if (obcVFile == null || obcVFile.Count == 0 ||
                                        obcVFile.FirstOrDefault(x => x.FilePath == file) == null)
                                    {
                                        videoFileModel.OpenFolderVisual = true;
                                        obcVFile.Add(videoFileModel);
                                    }
                                }
                            }
                        }
                        else if (fileType == (int)FILE_CONDITION.FILE_TYPE_RECORD)
                        {
                            if (file.ToLower().EndsWith(".avi") || file.ToLower().EndsWith(".grec") || file.ToLower().EndsWith(".mp4") || file.ToLower().EndsWith(".dat"))
                            {

                                var videoFileModel = ConvertLoaclRecFileToModel(file, chn, devModel);
                                if (videoFileModel != null)
                                {
                                    videoFileModel.DownTypeInt = (int)FILE_CONDITION.FILE_TYPE_RECORD;
                                    var name = Path.GetFileName(file);
                                    // Only names shorter than 35 characters are listed. Names
                                    // longer than 20 characters take the channel from the 7th
                                    // character from the end, which for a ".mp4" name is the third
                                    // character before the dot.
                                    if (name.Length < 35)
                                    {
                                        if (obcVFile == null || obcVFile.Count == 0 ||
                                        obcVFile.FirstOrDefault(x => x.FilePath == file) == null)
                                        {
                                            videoFileModel.OpenFolderVisual = true;
                                            videoFileModel.RemotePlaybackVisual = true;

                                            if (name.Length > 20)
                                            {
                                                videoFileModel.ChnanelName = "CH" + file[file.Length - 7];
                                                if (name.Contains("-"))
                                                {
                                                    // The six characters after the first '-' are read as
                                                    // HHmmss. For example, "093015" becomes "09:30:15"
                                                    // after the date.
                                                    var tmpTime = name.Split('-')[1];
                                                    videoFileModel.time =
                                                        string.IsNullOrEmpty(videoFileModel.time)
                                                            ? videoFileModel.date + " " + tmpTime.Substring(0, 2) + ":" + tmpTime.Substring(2, 2) + ":" + tmpTime.Substring(4, 2)
                                                            : videoFileModel.time;
                                                }

                                            }
                                            else
                                            {
                                                videoFileModel.time = videoFileModel.date;
                                            }
                                            obcVFile.Add(videoFileModel);
                                        }
                                    }

                                }
                            }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("SearchLocalFileByDisk:" + ex.Message);
            }


        }

        private void NoData()
        {
            ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
            _eventAggregator.GetEvent<VideoRecordSearchEvent>().Publish("");
        }
        private void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }


        /// <summary>
        /// 获取本地下载文件目录
        /// </summary>
        /// <returns></returns>
        private string GetLogDownDir(bool defDir = false)
        {
            // The configured RECCONFIG path is used if it exists. Otherwise the path is built on
            // the application's drive, for example "C:\GPS_DOWNLOAD\DOWNLOAD_FILE\" for an
            // application under C:\, whether or not that folder exists.
            var value = _appSettingService.GetAppSetting("RECCONFIG", "RecordDownloadPath", "");
            if (string.IsNullOrEmpty(value) || !Directory.Exists(value))
            {
                value = System.IO.Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory) +
                        "GPS_DOWNLOAD\\DOWNLOAD_FILE\\";
            }

            // Without defDir the result is never empty, so the drive scan below runs only when
            // defDir is true.
            if (!string.IsNullOrEmpty(value) && !defDir)
            {
                return value;
            }

            string retDic = string.Empty;

            string[] strDrivers = Environment.GetLogicalDrives();
            List<DirectoryInfo> lstDI = new List<DirectoryInfo>();
            foreach (string strDriver in strDrivers)
            {
                string path = System.IO.Path.Combine(strDriver, "GPS_DOWNLOAD\\DOWNLOAD_FILE");
                if (Directory.Exists(path))
                {
                    lstDI.Add(new DirectoryInfo(path));
                }
            }

            // Among drives that have the folder, the one written most recently wins. If none has
            // it, an empty string is returned.
            if (lstDI.Count > 0)
            {
                lstDI = lstDI.OrderByDescending(x => x.LastWriteTime).ToList();

                retDic = lstDI[0].FullName;
            }

            return retDic;
        }

        private void SearchDataLocal(IntPtr pRecFileInfo, IntPtr pUsr)
        {
            LPIRECFileInfo_S info = pRecFileInfo.IntPtrToStruct<LPIRECFileInfo_S>();
            VideoFileModel currFile = ModelHelper.LPIRECFileInfoToVideoData(info);
            var tmpDevice = DeviceManager.Instance.GetDevice(currFile.DevIDNO);
            if (tmpDevice == null)
            {
                return;
            }
            currFile.LicensePlate = tmpDevice.DevName;
            currFile.Location = ResourceHelper.FindKey("RecordLLocalDisk");
            // A channel number beyond the device's name list is shown as "CH" plus the one-based
            // number, so channel 0 shows as "CH1".
            if (currFile.Chnanel >= tmpDevice.Channels.Length)
            {
                currFile.ChnanelName = "CH" + (currFile.Chnanel + 1);
            }
            else
            {
                currFile.ChnanelName = tmpDevice.Channels[currFile.Chnanel];
            }

            // The channel name is filled in before the channel filter, and files from other
            // channels are dropped without being listed.
            if (localSearchChn != -1 && currFile.Chnanel != localSearchChn)
            {
                return;
            }

            currFile.OpenFolderVisual = true;
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                obcGpsFileLocal.Add(info);

                obcVFile.Add(currFile);
            });
            currFile.StartDownloadVisual = false;
            currFile.StopDownloadVisual = false;
            currFile.RemotePlaybackVisual = false;
            currFile.TrackPlaybackVisual = false;
            currFile.DownTypeInt = (int)FILE_CONDITION.FILE_TYPE_RECORD;

            if (RecrodIsCk)
            {
                currFile.RemoteSinglePlaybackVisual = true;
            }
        }

        private void SearchData(IntPtr pRecFileInfo, IntPtr pUsr)
        {
            // Called on a native thread. The UI-bound obcVFile is filled through a synchronous
            // dispatcher call, while obcGpsFile is filled on the calling thread.
            GPSFile_S info = pRecFileInfo.IntPtrToStruct<GPSFile_S>();
            VideoFileModel file = info.ToVedioFile(DevIsCk, true);
            var device = DeviceManager.Instance.GetDevice(file.DevIDNO);
            file.LicensePlate = device.DevName;

            if (file.Chnanel >= device.Channels.Length)
            {
                file.ChnanelName = "CH" + (file.Chnanel + 1);
            }
            else
            {
                // Math.Max keeps a negative channel number from indexing below 0.
                file.ChnanelName = device.Channels[Math.Max(file.Chnanel, 0)];
            }
            file.LicensePlate = device.DevName;
            obcGpsFile.Add(info);
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                this.obcVFile.Add(file);

                if (RecrodIsCk)
                {
                    file.RemotePlaybackVisual = true;
                    file.RemoteSinglePlaybackVisual = true;
                    file.TrackPlaybackVisual = true;
                    file.RecordDownloadVisual = true;

                    if (device.IsJtDev)
                    {
                        file.FtpTaskVisual = true;
                    }
                    if (LocalIsCk)
                    {
                        file.StartDownloadVisual = false;
                        file.StopDownloadVisual = false;
                        file.RemoteSinglePlaybackVisual = true;
                        file.RemotePlaybackVisual = false;
                        file.TrackPlaybackVisual = false;
                        file.RecordDownloadVisual = false;
                        file.OpenFolderVisual = true;
                    }
                }
                else if (LogIsCk || this.PictureIsCk)
                {
                    file.RemotePlaybackVisual = false;
                    file.RemoteSinglePlaybackVisual = false;
                    file.TrackPlaybackVisual = false;
                    file.RecordDownloadVisual = true;
                    file.FtpTaskVisual = false;
                    if (device.IsJtDev)
                    {
                        file.FtpTaskVisual = true;
                    }
                }
                else if (RecTalkbackIsCk)
                {
                    file.RecordDownloadVisual = true;
                }
                else if (this.GpsIsCk)
                {
                    file.RecordDownloadVisual = true;
                }

            });


        }

        /// <summary>
        /// The dat search's file callback: as SearchData, for the dat file structure. The dat search
        /// runs only for recordings on the device, and its rows pair with obcGpsFile_Dat by index.
        /// </summary>
        private void SearchDatData(IntPtr pFile, IntPtr pUsr)
        {
            GPSFileDat_S info = pFile.IntPtrToStruct<GPSFileDat_S>();
            VideoFileModel file = ModelHelper.DatToVedioFile(info, DevIsCk, true);
            var device = DeviceManager.Instance.GetDevice(file.DevIDNO);
            if (device == null)
            {
                return;
            }
            file.LicensePlate = device.DevName;
            file.ChnanelName = file.Chnanel >= device.Channels.Length
                ? "CH" + (file.Chnanel + 1)
                : device.Channels[Math.Max(file.Chnanel, 0)];
            obcGpsFile_Dat.Add(info);
            DispatcherHelper.UIDispatcher.Invoke(() =>
            {
                this.obcVFile.Add(file);
                file.RemotePlaybackVisual = true;
                file.RemoteSinglePlaybackVisual = true;
                file.TrackPlaybackVisual = true;
                file.RecordDownloadVisual = true;
            });
        }

        private bool IsMatchSearchTime(string file, DateTime startTime, DateTime endTime, int chn)
        {
            try
            {
                if (Path.GetFileNameWithoutExtension(file) == null)
                {
                    return false;
                }

                //待下载的快照命名上是带有通道的-CH0-，需要优先与本地下载一致，过滤多通道快照，多包含的通道不匹配
                if (!Path.GetFileNameWithoutExtension(file).Contains("CH") || !Path.GetFileNameWithoutExtension(file).Contains("-"))
                {
                    return false;
                }

                var fileTime = GetDateTimeFromSnapshotPath(file);

                if (fileTime == null)
                {
                    return false;
                }

                if (fileTime >= startTime && fileTime <= endTime)
                    return true;
            }
            catch
            {

            }
            return false;
        }

        DateTime? GetDateTimeFromSnapshotPath(string file)
        {
            var fileName = Path.GetFileNameWithoutExtension(file);
            if (fileName == null)
            {
                return null;
            }
            try
            {
                // The text after the first '-' is tried as yyyyMMdd-HHmmss, then
                // yyyy-MM-dd-HHmmss, then yyyyMMdd-HHmmss again with anything from the first '.'
                // removed. GetFileNameWithoutExtension strips only the last extension.
                int index = fileName.IndexOf("-");
                //所见即所得,年月日时分秒
                System.DateTime time;
                var fileTime = fileName.Substring(index + 1);
                if (!DateTime.TryParseExact(fileTime, "yyyyMMdd-HHmmss", System.Globalization.CultureInfo.CurrentCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal,
                    out time))
                {
                    DateTime.TryParseExact(fileTime, "yyyy-MM-dd-HHmmss", System.Globalization.CultureInfo.CurrentCulture,
                        System.Globalization.DateTimeStyles.AdjustToUniversal,
                        out time);
                }
                if (time == System.DateTime.MinValue && fileTime.Contains("."))
                {
                    fileTime = fileTime.Split('.')[0];
                    DateTime.TryParseExact(fileTime, "yyyyMMdd-HHmmss", System.Globalization.CultureInfo.CurrentCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal,
                    out time);
                }

                // A failed parse returns DateTime.MinValue, not null, which falls outside any
                // search window.
                return time;
            }
            catch (Exception)
            {

            }

            return null;
        }

        private VideoFileModel ConvertLoaclRecFileToModel(string file, int channelIndex, DeviceModel devModel)
        {
            try
            {
                var videoFileModel = new VideoFileModel();
                videoFileModel.FileType = ResourceHelper.FindKey("RecordLNomal");
                videoFileModel.FileName = file;
                videoFileModel.Location = ResourceHelper.FindKey("RecordLLocalDisk");
                FileInfo fileInfo = new FileInfo(file);
                // Size is shown in MB: 3 decimals up to 10240 bytes, 2 decimals above. For
                // example, 5120 bytes gives 0.005 and 3145728 bytes gives 3.
                if (fileInfo.Length <= 10240)
                {
                    videoFileModel.Len = (Math.Round((fileInfo.Length) * 1.0 / (1024 * 1024), 3)).ToString() + "MB";
                }
                else
                {
                    videoFileModel.Len = (Math.Round((fileInfo.Length) * 1.0 / (1024 * 1024), 2)).ToString() + "MB";
                }
                videoFileModel.FilePath = file;

                videoFileModel.DevIDNO = devModel.DevID;
                // The plate comes from the field deviceModel, the device of the current search,
                // not from the devModel argument.
                videoFileModel.LicensePlate = this.deviceModel.DevName;

                videoFileModel.date = DtTime.ToString("yyyy-MM-dd");
                return videoFileModel;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private VideoFileModel ConvertLoaclLogFileToModel(string file, int channelIndex, DeviceModel devModel)
        {
            try
            {
                var videoFileModel = new VideoFileModel();
                videoFileModel.FileType = ResourceHelper.FindKey("RecordLNomal");
                videoFileModel.FileName = file;
                videoFileModel.Location = ResourceHelper.FindKey("RecordLLocalDisk");
                FileInfo fileInfo = new FileInfo(file);
                if (fileInfo.Length <= 10240)
                {
                    videoFileModel.Len = (Math.Round((fileInfo.Length) * 1.0 / (1024 * 1024), 3)).ToString();
                }
                else
                {
                    videoFileModel.Len = (Math.Round((fileInfo.Length) * 1.0 / (1024 * 1024), 2)).ToString();
                }
                videoFileModel.FilePath = file;

                videoFileModel.DevIDNO = devModel.DevID;
                videoFileModel.LicensePlate = this.deviceModel.DevName;

                videoFileModel.date = DtTime.ToString("yyyy-MM-dd");
                return videoFileModel;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private VideoFileModel ConvertToModel(string file, int channelIndex, DeviceModel devModel)
        {
            string time = string.Empty;
            if (!string.IsNullOrEmpty(file))
            {
                if (File.Exists(file))
                {
                    // The last folder segment, the yyyy-MM-dd date folder, becomes the date and is
                    // the fallback time.
                    var dir = Path.GetDirectoryName(file);
                    if (dir.Contains("\\"))
                    {
                        var tmps = dir.Split('\\');
                        time = tmps[tmps.Length - 1];
                    }
                }
            }

            var videoFileModel = new VideoFileModel();
            videoFileModel.FileType = ResourceHelper.FindKey("RecordLNomal");
            videoFileModel.FileName = file;
            videoFileModel.Location = ResourceHelper.FindKey("RecordLLocalDisk");
            FileInfo fileInfo = new FileInfo(file);
            if (fileInfo.Length <= 10240)
            {
                videoFileModel.Len = (Math.Round((fileInfo.Length) * 1.0 / (1024 * 1024), 3)).ToString();
            }
            else
            {
                videoFileModel.Len = (Math.Round((fileInfo.Length) * 1.0 / (1024 * 1024), 2)).ToString();
            }
            videoFileModel.FilePath = file;

            videoFileModel.time = GetDateTimeFromSnapshotPath(file)?.ToString();
            if (string.IsNullOrEmpty(videoFileModel.time))
            {
                videoFileModel.time = time;
            }

            videoFileModel.date = time;

            videoFileModel.Chnanel = channelIndex;

            // For all channels, the channel name is the file-name prefix before the first '-'. For
            // a single channel, the prefix must contain "CH" and, once "CH" is removed, be the
            // one-based channel number, or the file is dropped.
            if (channelIndex == -1 && videoFileModel.FileName.Contains("CH") && videoFileModel.FileName.Contains("-"))
            {
                if (videoFileModel.FileName.Contains("\\"))
                {
                    videoFileModel.ChnanelName = Path.GetFileName(videoFileModel.FileName).Split('-')[0];
                }
                else
                {
                    videoFileModel.ChnanelName = videoFileModel.FileName.Split('-')[0];
                }
            }
            else
            {
                var tmpStr = Path.GetFileName(videoFileModel.FileName).Split('-')[0];
                if (tmpStr.Contains("CH"))
                {
                    if (tmpStr.Replace("CH", String.Empty) == (channelIndex + 1).ToString())
                    {
                        videoFileModel.ChnanelName = string.Format("CH{0}", channelIndex + 1);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }

            videoFileModel.DevIDNO = devModel.DevID;
            videoFileModel.LicensePlate = this.deviceModel.DevName;
            return videoFileModel;
        }

        private void SearchMsg(int nMsg, int nParam, IntPtr pUsr)
        {
            short tmpFileType = (int)FILE_CONDITION.FILE_TYPE_GENERAL;
            if (RecrodIsCk)
            {
                tmpFileType = (int)FILE_CONDITION.FILE_TYPE_RECORD;
            }
            else if (LogIsCk)
            {
                tmpFileType = (int)FILE_CONDITION.FILE_TYPE_LOG;
            }

            // Messages 0 and 3 end the search: busy is cleared and the collected lists are
            // published. Message 1 shows the mapped error. Other messages are ignored.
            if (nMsg == 3 || nMsg == 0)
            {
                this.HideBusyLoading();
                if (this.isSearchDat)
                {
                    this.isSearchDat = false;
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                    {
                        Module = (int)DataEventEnum.UI,
                        Code = (int)UIDataEnum.视频树View_加载视频结束,
                        CodeValue = tmpFileType,
                        Obj = obcVFile,
                        ExtendObj = obcGpsFile_Dat,
                    });
                }
                else
                {
                    _eventAggregator.GetEvent<DataEvent>().Publish(new DataObj()
                    {
                        Module = (int)DataEventEnum.UI,
                        Code = (int)UIDataEnum.视频树View_加载视频结束,
                        CodeValue = tmpFileType,
                        Obj = obcVFile,
                        ExtendObj = obcGpsFile,
                    });
                }

                // The no-data tip appears only when both the display list and the raw list are
                // empty.
                if ((obcVFile == null || obcVFile.Count == 0) && (obcGpsFile == null || obcGpsFile.Count == 0))
                {
                    ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                }
            }
            else if (nMsg == 1)
            {
                var msg = ErrorHelper.GetErrorString(nParam, (int)ERROR_REASON.ERROR_BASE_NOTSUPPORTED);
                this.HideBusyLoading();
                _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
                {
                    WindowType = PopupWindowType.Error,
                    Vm = new SimplePopupDialogViewModel()
                    {
                        Title = ResourceHelper.FindKey("VideoSysTip"),
                        Message = msg,
                    },
                });
            }
        }

        public void ServerSearch(int locationType, string devID, int chn, int year, int month, int day, int beginSec, int endSec
            , int recType, int fileType, bool isJtDev = false)
        {
            this.isSearchDat = false;
            StopSearch();
            obcGpsFile.Clear();
            obcGpsFile_Dat.Clear();
            obcVFile.Clear();

            //特殊处理，未考虑到录像终端和录像服务器使用报警联动中心子系统会收到无需处理的情况（超长的搜索时间等
            //在初始确定录像回放选中录像服务器的时候，可更新加上报警联动中心子系统
            if (RecTalkbackIsCk)
            {
                locationType = (int)SEARCH_LOCATION.SEARCH_LOCATION_REMOTESERVER;
                mediaService.SFOpenSrchFileEx(ref searchHandel, devID, locationType, fileType, (int)STREAM_TYPE.MEDIA_STREAM_TYPE_RECLINKRECORD);
            }
            else
            {
                mediaService.SFOpenSrchFile(ref searchHandel, devID, locationType, fileType);
            }

            // The message and file delegates are held in fields so they stay reachable for the
            // lifetime of the search handle. They are replaced only when a new search opens a new
            // handle.
            fUNMsgCBTwo = new FUNMsgCBTwo(SearchMsg);
            mediaService.SFSetSearchMsgCB(searchHandel, this.GetHandle(), fUNMsgCBTwo);

            fUNFileCB = new FUNFileCB(SearchData);
            mediaService.SFSetSearchFileCB(searchHandel, this.GetHandle(), fUNFileCB);

            if (isJtDev)
            {
                ulong alarmFlag = 0;
                byte videoType = 0;
                byte bitStreamType = 0;
                byte storageType = 0;
                int eventType = 0;
                //音视频资料类型
                if (CurrStandardOptionViewModel.AudioVideo_Checked)
                {
                    //全部
                    videoType = 0;
                }
                else if (CurrStandardOptionViewModel.Audio_Checked)
                {
                    //音频
                    videoType = 1;
                }
                else if (CurrStandardOptionViewModel.Video_Checked)
                {
                    //视频
                    videoType = 2;
                }
                else if (CurrStandardOptionViewModel.Video_AudioVideo_Checked)
                {
                    //视频或音视频
                    videoType = 3;
                }

                //码流类型
                if (CurrStandardOptionViewModel.AllBitStream_Checked)
                {
                    //全部
                    bitStreamType = 0;
                }
                else if (CurrStandardOptionViewModel.MainStream_Checked)
                {
                    //主码流
                    bitStreamType = 1;
                }
                else if (CurrStandardOptionViewModel.Substream_Checked)
                {
                    //子码流
                    bitStreamType = 2;
                }

                //存储器类型
                if (CurrStandardOptionViewModel.AllStorage_Checked)
                {
                    //全部
                    storageType = 0;
                }
                else if (CurrStandardOptionViewModel.MainMemory_Checked)
                {
                    //主存储器
                    storageType = 1;
                }
                else if (CurrStandardOptionViewModel.DisasterMemory_Checked)
                {
                    //灾备存储器
                    storageType = 2;
                }

                //报警类型
                if (CurrStandardOptionViewModel.LsSlectAlermType != null && CurrStandardOptionViewModel.LsSlectAlermType.Count > 0)
                {
                    // Each selected alarm index i sets bit i of the 64-bit flag. Selecting 0 and 3
                    // gives 0b1001, which is 9. Only indexes 0 to 63 count.
                    for (int i = 0; i < StandardOptionViewModel.AlarmBitCount; i++)
                    {
                        ulong option = 0;
                        option = (ulong)1 << i;
                        if (CurrStandardOptionViewModel.LsSlectAlermType.Exists(x => x == i))
                        {
                            alarmFlag |= option;
                        }
                    }
                }
                //勾选了报警录像时，需要检索所有报警类型
                else if (this.AlarmIsCk)
                {
                    alarmFlag = UInt64.MaxValue;
                }
                else
                {
                    alarmFlag = 0;
                }
                //本地录像检索
                if (locationType == (int)SEARCH_LOCATION.SEARCH_LOCATION_PLATFORM)
                {
                    mediaService.SFStartSearchFile1078(searchHandel, year, month, day, recType, chn, beginSec, endSec, alarmFlag, videoType, bitStreamType, storageType, eventType);
                }
                else
                {
                    // For JT devices off the platform location, the computed supportDiskTypeSearch
                    // decides. Non-JT devices below read the device's own SupportDiskTypeSearch
                    // flag.
                    if (supportDiskTypeSearch)
                    {
                        if (this.DevIsCk)
                        {
                            mediaService.SFStartSearchFileOnDisk(searchHandel, year, month, day, recType, chn, beginSec, endSec, currRecordDiskType, 0);
                        }
                        else
                        {
                            mediaService.SFStartSearchFile(searchHandel, year, month, day, recType, chn, beginSec, endSec);
                        }
                    }
                    else
                    {
                        mediaService.SFStartSearchFile(searchHandel, year, month, day, recType, chn, beginSec, endSec);
                    }
                }
            }
            else
            {
                if (deviceModel.SupportDiskTypeSearch)
                {
                    //设备支持介质检索
                    if (this.DevIsCk)
                    {
                        mediaService.SFStartSearchFileOnDisk(searchHandel, year, month, day, recType, chn, beginSec, endSec, currRecordDiskType, 0);
                    }
                    else
                    {
                        mediaService.SFStartSearchFile(searchHandel, year, month, day, recType, chn, beginSec, endSec);
                    }
                }
                else
                {
                    mediaService.SFStartSearchFile(searchHandel, year, month, day, recType, chn, beginSec, endSec);
                }

            }


        }

        void StopSearch()
        {
            // The handle is stopped but not reset. The next open writes the new handle into the
            // same field.
            if (searchHandel != 0)
            {
                mediaService.StopServerSearch(searchHandel);
            }
        }


        /// <summary>
        /// 新dat协议检索
        /// </summary>
        public void SearchFileDatSystem(string devId, int channel, int year, int month, int day, int beginSec, int endSec, int recType, int nDiskType = 0, int nDiskNum = 0, ulong alarmTypeL = 0xffffffff, ulong alarmTypeH = 0xffffffff)
        {
            // isSearchDat is set only after the previous search is stopped and the lists are
            // cleared. SearchMsg uses this flag to send obcGpsFile_Dat instead of obcGpsFile as
            // ExtendObj when the search ends.
            this.isSearchDat = false;
            StopSearch();
            obcGpsFile.Clear();
            obcGpsFile_Dat.Clear();
            obcVFile.Clear();
            isSearchDat = true;
            int sType = (int)STREAM_TYPE.MEDIA_STREAM_TYPE_APP;
            // The dat search passes recType where ServerSearch passes fileType. The default alarm
            // words cover only the low 32 bits of each ulong.
            mediaService.SFOpenSrchFile(ref searchHandel, devId, sType, recType);

            fUNMsgCBTwo = new FUNMsgCBTwo(SearchMsg);
            mediaService.SFSetSearchMsgCB(searchHandel, this.GetHandle(), fUNMsgCBTwo);
            fUNFileCBNew = new FUNFileCB(SearchDatData);
            MediaNetLIB.NETMEDIA_SFSetSearchFileDatCB(searchHandel, this.GetHandle(), fUNFileCBNew);
            MediaNetLIB.NETMEDIA_SFStartSearchFileDatSystem(searchHandel, year, month, day, beginSec, endSec
                    , channel, recType, nDiskType, nDiskNum, alarmTypeL, alarmTypeH);
        }
        #endregion
    }
}
