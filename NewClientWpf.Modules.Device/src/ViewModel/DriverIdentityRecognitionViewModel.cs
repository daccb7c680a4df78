/*
 * Backs a dialog that manages driver face records and a face blacklist. It queries the platform
 * library page by page through the jt808 web socket service, reads which faces the selected
 * devices hold, and sends checked faces to online devices. It also imports and deletes blacklist
 * images through PassengerManageHelper, queries per-device send history through NetApi, and lists
 * face comparison results pushed as Prism events. Replies arrive on socket or native callback
 * threads and are moved onto the UI dispatcher before the bound ObservableCollections change. One
 * busy overlay is raised by ShowBusyLoading and lowered by HideBusyLoading, or by a 10-second
 * timer when no reply does so.
 */
using CommonServiceLocator;
using Newtonsoft.Json;
using NewClientWpf.Apis;
using NewClientWpf.Controls;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model;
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
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Dialog view model that keeps the driver library list, the blacklist list, the per-device
    /// lists, the send history list and the comparison results side by side; every list is created
    /// in the constructor, so bindings never see null collections.
    /// </summary>
    public class DriverIdentityRecognitionViewModel : BaseDialogViewModel
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Busy-overlay timeout: ShowBusyLoading enables it and HideBusyLoading disables it, so if
        /// no reply lowers the overlay within the 10-second interval, Timer_Elapsed lowers it.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Clears the status line TxtMsg after its 10-second interval; its handler stops it, so it
        /// fires once per Start.
        /// </summary>
        private System.Timers.Timer timerShowMsg;
        /// <summary>
        /// Request service used for every platform and device query and send; replies arrive as
        /// JSON strings on one callback, and failures on a second callback.
        /// </summary>
        private IJt808NetService jt808;
        /// <summary>
        /// Optional callback raised by OnQueryBlackList after a reload, so the view can reset its
        /// own check state along with AllChecked.
        /// </summary>
        public Action OnNoChecked;
        private int _SelectProtocal;
        private string DriverFaceIds;
        /// <summary>
        /// Device tree with check boxes; its SelectedNodes feed GetSelectDevNo, which is the only
        /// source of target devices for queries and sends.
        /// </summary>
        public VehicleTreeViewModel VehicleTreeVm { get; set; }
        /// <summary>
        /// Platform driver faces shown by QueryByPager when no face id list is passed; OnSend sends
        /// the checked rows, and progress events update their Status.
        /// </summary>
        public ObservableCollection<DriverInfoLibraryResultModel> DriverInfoLibraryData { get; set; }
        /// <summary>
        /// Platform blacklist faces for the current page; the checked rows feed OnSendBlackList and
        /// OnDeleteBlackList.
        /// </summary>
        public ObservableCollection<DriverInfoLibraryResultModel> BlacklistLibraryData { get; set; }
        /// <summary>
        /// Driver faces a selected device reported, filled by the follow-up step of
        /// QueryFaceInfoByDev; each row is tagged with the device's PlateIdNo.
        /// </summary>
        public ObservableCollection<DriverInfoLibraryResultModel> DeviceDriverInfoData { get; set; }
        /// <summary>
        /// Blacklist faces a selected device reported, filled by QueryBlackListByPager when it is
        /// called with a plate id.
        /// </summary>
        public ObservableCollection<DriverInfoLibraryResultModel> DeviceBlacklistData { get; set; }
        /// <summary>
        /// Send history rows returned by the NetApi face relation query, rebuilt in GetFuncData.
        /// </summary>
        public ObservableCollection<PassenagerSendHistoryModel> DevOperatorData { get; set; }

        public DriverInfoLibraryResultModel SelectDriverInfoLibraryResult { get; set; }

        public DriverInfoLibraryResultModel SelectBlackListLibraryResult { get; set; }
        /// <summary>
        /// Comparison results, newest first, built in ReportDriverInfoResult from pushed events and
        /// shared by reference with the comparison details window.
        /// </summary>
        public ObservableCollection<ReportDriverInfoResultDataModel> DriverInfoResultData { get; set; }

        public ReportDriverInfoResultDataModel SelectReportDriverInfoResultData { get; set; }

        /// <summary>
        /// Protocol choices whose Value strings match SelectProtocal: 0 picks the FTP face URL and
        /// 1 the HTTP URL in OnSend.
        /// </summary>
        public ObservableCollection<KeyValueModel> DirProtocal { get; set; }
        /// <summary>
        /// Operation choices labelled from the DriverIdentity_Add, _DeleteAll, _DeleteAppoint and
        /// _Edit resources, with values 0 to 3; the chosen value reaches the device as Operation
        /// through SelectOperator in both send methods.
        /// </summary>
        public ObservableCollection<KeyValueModel> DirOperator { get; set; }
        private bool _AllChecked;
        /// <summary>
        /// Header check state for the blacklist list; it is set to false whenever that list is
        /// cleared for a platform reload.
        /// </summary>
        public bool AllChecked
        {
            get { return _AllChecked; }
            set
            {
                Set(() => AllChecked, ref _AllChecked, value);
            }
        }

        /// <summary>
        /// Index of the chosen DirProtocal entry; in OnSend it selects both which stored URL is
        /// sent and the protocal value sent with it.
        /// </summary>
        public int SelectProtocal
        {
            get { return _SelectProtocal; }
            set
            {
                Set(() => SelectProtocal, ref _SelectProtocal, value);
            }
        }

        private int _SelectOperator;
        public int SelectOperator
        {
            get { return _SelectOperator; }
            set { Set(() => SelectOperator, ref _SelectOperator, value); }
        }

        /// <summary>
        /// Resolves the event aggregator from the service locator; it must run before Subscribe and
        /// before any ShowTip, because both use _eventAggregator.
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }


        public ICommand CloseCommand { get; private set; }
        public DelegateCommand SelectDevCommand { get; private set; }
        public DelegateCommand QueryCommand { get; private set; }
        public DelegateCommand QueryHistoryCommand { get; private set; }
        public DelegateCommand QueryBlackListCommand { get; private set; }
        public DelegateCommand SendCommand { get; private set; }

        public DelegateCommand ImportBlackListCommand { get; private set; }
        public DelegateCommand SendBlackListCommand { get; private set; }

        public DelegateCommand QueryDriverByDevCommand { get; private set; }

        public DelegateCommand LoadCommand { get; private set; }
        public DelegateCommand QueryBlacklistByDevCommand { get; private set; }

        public DelegateCommand OpenPlatformImageCommand { get; private set; }

        public DelegateCommand ClearDriverInfoResultCommand { get; private set; }
        public DelegateCommand<DriverInfoLibraryResultModel> OpenFaceImageCommand { get; private set; }
        public DelegateCommand<ReportDriverInfoResultDataModel> ComparisonDetailsCommand { get; private set; }
        public DelegateCommand AddBlackListCommand { get; private set; }

        public DelegateCommand DeleteBlackListCommand { get; private set; }

        private DateTime _DtTimeStart;
        /// <summary>
        /// Start of the history query range, defaulting to midnight 30 days before the dialog
        /// opened; OnQueryHistory converts it to a native SYSTEMTIME pointer.
        /// </summary>
        public DateTime DtTimeStart
        {
            get { return this._DtTimeStart; }
            set
            {
                Set(() => DtTimeStart, ref _DtTimeStart, value);
            }
        }

        private DateTime _DtTimeEnd;
        /// <summary>
        /// End of the history query range, defaulting to 23:59:59 on the day the dialog opened.
        /// </summary>
        public DateTime DtTimeEnd
        {
            get { return this._DtTimeEnd; }
            set
            {
                Set(() => DtTimeEnd, ref _DtTimeEnd, value);
            }
        }

        private string _faceId;
        /// <summary>
        /// Face id filter for the driver library query; when it is set, QueryByPager quotes it and
        /// asks for a single record.
        /// </summary>
        public string FaceID
        {
            get { return _faceId; }
            set
            {
                Set(() => FaceID, ref _faceId, value);

            }
        }
        private string _PassengerName;
        /// <summary>
        /// Name filter for the blacklist query; when non-empty it replaces the face id filter and
        /// is sent quoted, and a face id list passed to QueryBlackListByPager clears it.
        /// </summary>
        public string PassengerName
        {
            get { return _PassengerName; }
            set
            {
                Set(() => PassengerName, ref _PassengerName, value);

            }
        }

        private string _PassengerNameHistory;
        /// <summary>
        /// Name filter passed to the native send history query.
        /// </summary>
        public string PassengerNameHistory
        {
            get { return _PassengerNameHistory; }
            set
            {
                Set(() => PassengerNameHistory, ref _PassengerNameHistory, value);

            }
        }


        private string _certificate;

        /// <summary>
        /// Certificate filter for the driver library; when it is set, QueryByPager requests one
        /// record per page.
        /// </summary>
        public string Certificate
        {
            get { return _certificate; }
            set { Set(() => Certificate, ref _certificate, value); }
        }

        private string _certificateBlack;

        /// <summary>
        /// Certificate filter for the blacklist query, trimmed before sending; device follow-ups
        /// clear it.
        /// </summary>
        public string CertificateBlack
        {
            get { return _certificateBlack; }
            set { Set(() => CertificateBlack, ref _certificateBlack, value); }
        }

        private string _txtMsg;
        /// <summary>
        /// Status line for blacklist image uploads, cleared by timerShowMsg.
        /// </summary>
        public string TxtMsg
        {
            get { return _txtMsg; }
            set { Set(() => TxtMsg, ref _txtMsg, value); }
        }

        private string _TxtSendHistoryMsg;
        /// <summary>
        /// Record count summary for the send history list.
        /// </summary>
        public string TxtSendHistoryMsg
        {
            get { return _TxtSendHistoryMsg; }
            set { Set(() => TxtSendHistoryMsg, ref _TxtSendHistoryMsg, value); }
        }

        private string _txtMsgDev;
        /// <summary>
        /// Record count summary for DeviceBlacklistData, written only when that list has rows.
        /// </summary>
        public string TxtMsgDev
        {
            get { return _txtMsgDev; }
            set { Set(() => TxtMsgDev, ref _txtMsgDev, value); }
        }

        private bool _ShowOperatorData;
        public bool ShowOperatorData
        {
            get { return _ShowOperatorData; }
            set { Set(() => ShowOperatorData, ref _ShowOperatorData, value); }
        }

        private bool _ShowDevPassengerFaceData;
        public bool ShowDevPassengerFaceData
        {
            get { return _ShowDevPassengerFaceData; }
            set { Set(() => ShowDevPassengerFaceData, ref _ShowDevPassengerFaceData, value); }
        }

        /// <summary>
        /// These flags let the first write to each page index property skip its page-change query;
        /// OnQuery and OnQueryBlackList raise them again before resetting the page to 1, so the
        /// reset does not trigger a second query.
        /// </summary>
        private bool InitPage = true;
        private bool InitPageBlack = true;
        private int _currentPageIndex;

        /// <summary>
        /// Bound to the pager; once InitPage is false, every write loads that page through
        /// ChangePageTo, and the flag is cleared after each write whether or not the value changed.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }

            set
            {
                Set(() => CurrentPageIndex, ref _currentPageIndex, value);
                if (!InitPage)
                {
                    ChangePageTo(value);
                }
                InitPage = false;
            }
        }


        private int _currentPageBlackIndex;

        /// <summary>
        /// Blacklist counterpart of CurrentPageIndex, loading pages through ChangePageBlackTo.
        /// </summary>
        public int CurrentPageBlackIndex
        {
            get { return _currentPageBlackIndex; }

            set
            {
                Set(() => CurrentPageBlackIndex, ref _currentPageBlackIndex, value);
                if (!InitPageBlack)
                {
                    ChangePageBlackTo(value);
                }
                InitPageBlack = false;
            }
        }

        private int _totalCount;
        public int TotalCount
        {
            get { return _totalCount; }
            set { Set(() => TotalCount, ref _totalCount, value); }
        }

        private int _totalBlackCount;
        public int TotalBlackCount
        {
            get { return _totalBlackCount; }
            set { Set(() => TotalBlackCount, ref _totalBlackCount, value); }
        }

        private int _recordPerPage;
        /// <summary>
        /// Page size for pager-driven queries; the query methods take a parameter of the same name,
        /// which shadows this property inside them.
        /// </summary>
        public int RecordPerPage
        {
            get { return _recordPerPage; }
            set { Set(() => RecordPerPage, ref _recordPerPage, value); }
        }

        private string _loadingText;
        public string LoadingText
        {
            get { return _loadingText; }
            set { Set(() => LoadingText, ref _loadingText, value); }
        }

        private bool _isBlackList;
        /// <summary>
        /// Dialog mode flag from the constructor, also used to pick the title.
        /// </summary>
        public bool IsBlackList
        {
            get { return _isBlackList; }
            set { Set(() => IsBlackList, ref _isBlackList, value); }
        }

        /// <summary>
        /// Runs when the dialog loads, and also through LoadCommand.
        /// </summary>
        public override void OnLoaded()
        {
            OnAsyncLoad();
        }

        /// <summary>
        /// Fetches a PassengerManageHelper token only when none is cached; the callback result is
        /// ignored here, and the cached CurrToken is what OnDeleteBlackList and OnImportBlackList
        /// later pass on.
        /// </summary>
        private void OnAsyncLoad()
        {
            if (string.IsNullOrEmpty(PassengerManageHelper.Instance.CurrToken))
            {
                PassengerManageHelper.Instance.GetToken(b =>
                {
                });
            }
        }


        /// <summary>
        /// Order matters: InitIoc must come before Subscribe, and the collections exist before any
        /// command can run; devID becomes the tree's default selection.
        /// </summary>
        public DriverIdentityRecognitionViewModel(string devID, bool isBlackList)
        {
            jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
            DriverFaceIds = string.Empty;
            LsHasFace = new List<string>();
            IsBlackList = isBlackList;
            Title = isBlackList ? ResourceHelper.FindKey("BlackListManage") : ResourceHelper.FindKey("DriverIdentityRecognition");
            InitIoc();
            InitCommand();
            Subscribe();

            // The tree shows all devices, online or not, with check boxes and no channels; the
            // send and device-query paths filter for online devices themselves.
            VehicleTreeVm = new VehicleTreeViewModel
            {
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = false,
                IsJtDevOnly = false,
                SelectNodeChangedCommand = new DelegateCommand<DeviceNode>(OnSelectNode)
            };
            VehicleTreeVm.DefSelectDev = devID;
            DriverInfoLibraryData = new ObservableCollection<DriverInfoLibraryResultModel>();
            BlacklistLibraryData = new ObservableCollection<DriverInfoLibraryResultModel>();
            DeviceDriverInfoData = new ObservableCollection<DriverInfoLibraryResultModel>();
            DeviceBlacklistData = new ObservableCollection<DriverInfoLibraryResultModel>();
            DevOperatorData = new ObservableCollection<PassenagerSendHistoryModel>();
            DriverInfoResultData = new ObservableCollection<ReportDriverInfoResultDataModel>();
            SelectDriverInfoLibraryResult = new DriverInfoLibraryResultModel();
            SelectReportDriverInfoResultData = new ReportDriverInfoResultDataModel();
            // Default page size used when the pager changes pages.
            RecordPerPage = 100;
            IsBusy = false;
            DirProtocal = new ObservableCollection<KeyValueModel>();
            DirOperator = new ObservableCollection<KeyValueModel>();
            DirProtocal.Add(new KeyValueModel { Name = "Ftp", Value = "0" });
            DirProtocal.Add(new KeyValueModel { Name = "Http", Value = "1" });
            DirOperator.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DriverIdentity_Add"), Value = "0" });
            DirOperator.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DriverIdentity_DeleteAll"), Value = "1" });
            DirOperator.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DriverIdentity_DeleteAppoint"), Value = "2" });
            DirOperator.Add(new KeyValueModel { Name = ResourceHelper.FindKey("DriverIdentity_Edit"), Value = "3" });

            // Busy timeout timer; only ShowBusyLoading and HideBusyLoading start and stop it.
            timer = new System.Timers.Timer();
            timer.Elapsed += Timer_Elapsed;
            timer.AutoReset = true;
            timer.Interval = 10000;

            timerShowMsg = new System.Timers.Timer();
            timerShowMsg.Interval = 10000;
            timerShowMsg.Elapsed += TimerShowMsg_Elapsed;

            // The default history range covers the last 30 days: the date of now minus 30 days at
            // 00:00:00 through today at 23:59:59. Formatting to a string and parsing it back
            // replaces the time of day.
            DateTime dtEnd = DateTime.Now;
            DateTime datStart = DateTime.Now;
            datStart = dtEnd.AddDays(-30);

            DtTimeStart = Convert.ToDateTime(datStart.ToString("yyyy-MM-dd 00:00:00"));
            dtEnd = DateTime.Now;

            DtTimeEnd = Convert.ToDateTime(dtEnd.ToString("yyyy-MM-dd 23:59:59"));
        }

        /// <summary>
        /// Timeout path of the busy overlay: 10 seconds after it was raised with no reply, the
        /// overlay is lowered, and HideBusyLoading also disables this timer.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            HideBusyLoading();
        }

        /// <summary>
        /// Stops first, so the message is cleared once per Start and not every 10 seconds.
        /// </summary>
        private void TimerShowMsg_Elapsed(object sender, ElapsedEventArgs e)
        {
            timerShowMsg.Stop();
            TxtMsg = string.Empty;
        }


        /// <summary>
        /// All three subscriptions run on the UI thread and keep a strong reference to this view
        /// model, so the handlers may change the bound collections directly.
        /// </summary>
        private void Subscribe()
        {
            // Send progress: marks each driver library row whose FaceId equals the reported
            // current face id as completed; blacklist rows are not updated here.
            _eventAggregator.GetEvent<ReportDriverInfoLibraryProgressEvent>().Subscribe(data =>
            {
                foreach (DriverInfoLibraryResultModel model in DriverInfoLibraryData)
                {
                    if (model.FaceId == data.CurFaceId)
                    {
                        model.Status = ResourceHelper.FindKey("DriverIdentity_SendCompleted");
                    }
                }
            }, ThreadOption.UIThread, true);

            // Batch notice: each result takes the same path as a single report.
            _eventAggregator.GetEvent<ReportDriverInfoResultByNoticeEvent>().Subscribe(data =>
            {
                foreach (var item in data)
                {
                    ReportDriverInfoResult(item);
                }
            }, ThreadOption.UIThread, true);


            _eventAggregator.GetEvent<ReportDriverInfoResultEvent>().Subscribe(data =>
           {
               ReportDriverInfoResult(data);
           }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Turns one pushed comparison result into a display row. SimilarDegree is divided by 100
        /// before the % sign, so 8523 shows as 85.23%, while the threshold is shown unchanged, so
        /// 80 shows as 80%. The plate stays empty for devices DeviceManager does not know.
        /// </summary>
        private void ReportDriverInfoResult(ReportDriverInfoResultModel data)
        {
            string similarType = VehicleStatusHelper.GetSimilarTypeDesc(data.similarType);
            string result = VehicleStatusHelper.GetMatchResultDesc(data.result);
            string plateNo = string.Empty;
            DeviceModel deviceModel = DeviceManager.Instance.GetDevice(data.DevIdno);
            if (deviceModel != null)
            {
                plateNo = deviceModel.DevName;
            }
            // A literal "null" face id counts as no face, which also skips the platform image
            // lookup below.
            if (data.FaceId == "null")
            {
                data.FaceId = string.Empty;
            }
            var model = new ReportDriverInfoResultDataModel
            {
                PlateNo = plateNo,
                DevIdno = data.DevIdno,
                FaceId = data.FaceId,
                PicFormat = data.PicFormat == 0 ? "JPEG" : string.Empty,
                Pos = CommonHelper.GetDefaultLocation(data.Location.LocPos.Lat, data.Location.LocPos.Lng),
                Result = data.result,
                ResultStr = result,
                SimilarDegreeThreshold = data.SimilarDegreeThreshold,
                SimilarDegreeThresholdStr = string.Format("{0}%", data.SimilarDegreeThreshold),
                SimilarDegreeStr = string.Format("{0}%", (data.SimilarDegree / 100.0)),
                SimilarDegree = data.SimilarDegree,
                SimilarType = data.similarType,
                UploadUrl = data.Url,
                SimilarTypeStr = similarType,
                GpsDateTime = data.DateTime,
                Lat = data.Location.LocPos.Lat,
                Lng = data.Location.LocPos.Lng
            };
            // Inserted at index 0 so the newest result comes first.
            DriverInfoResultData.Insert(0, model);
            if (!string.IsNullOrEmpty(data.FaceId))
            {
                //如果FaceId不为空,则通过接口获取到图片路径
                SearchFaceById(string.Format("'{0}'", data.FaceId), model);
            }
        }


        /// <summary>
        /// Looks up one platform face by its already quoted id and writes the image URL onto the
        /// given row when the reply arrives. The HTTP URL wins unless it is an empty string, in
        /// which case FTP is used; on failure the row keeps no URL.
        /// </summary>
        private void SearchFaceById(string faceId, ReportDriverInfoResultDataModel model)
        {
            var faceModel = new QueryDriverInfoLibraryModel
            {
                Cmd = "queryDriverInfoLibraryFromPlatform",
                Certificate = string.Empty,
                FaceId = faceId,
                Page = 1,
                Count = 100
            };
            jt808.WebSocketRequest<QueryDriverInfoLibraryModel>(faceModel, Facedata =>
            {
                DispatcherHelper.UIDispatcher.Invoke(() =>
                {
                    var Faceresult = JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(Facedata);
                    if (Faceresult.Data != null && Faceresult.Data.Count > 0)
                    {
                        model.FaceUrl = Faceresult.Data[0].FaceHttpUrl == "" ? Faceresult.Data[0].FaceFtpUrl : Faceresult.Data[0].FaceHttpUrl;
                    }
                });
            }, () =>
            {

            });
        }

        /// <summary>
        /// Pager handler for the blacklist: pages of 0 or less are ignored; other pages reload with
        /// no face id list, so the current PassengerName and CertificateBlack still filter.
        /// </summary>
        private void ChangePageBlackTo(int index)
        {
            if (index <= 0)
            {
                return;
            }

            BlacklistLibraryData.Clear();
            QueryBlackListByPager(index, RecordPerPage, "", "", false);

        }

        /// <summary>
        /// Driver library counterpart of ChangePageBlackTo; FaceID and Certificate still apply.
        /// </summary>
        private void ChangePageTo(int index)
        {
            if (index <= 0)
            {
                return;
            }

            QueryByPager(index, RecordPerPage, "", "");
        }

        /// <summary>
        /// Wires every command to its handler; the constructor calls it once.
        /// </summary>
        private void InitCommand()
        {
            QueryCommand = new DelegateCommand(OnQuery);
            QueryHistoryCommand = new DelegateCommand(OnQueryHistory);
            SelectDevCommand = new DelegateCommand(OnSelectDev);
            QueryBlackListCommand = new DelegateCommand(OnQueryBlackList);
            SendCommand = new DelegateCommand(OnSend);
            SendBlackListCommand = new DelegateCommand(OnSendBlackList);
            ImportBlackListCommand = new DelegateCommand(OnImportBlackList);
            QueryDriverByDevCommand = new DelegateCommand(OnQueryDriverByDev);
            LoadCommand = new DelegateCommand(OnLoaded);
            QueryBlacklistByDevCommand = new DelegateCommand(OnQueryBlackListByDev);
            OpenPlatformImageCommand = new DelegateCommand(OnOpenPlatformImage);

            OpenFaceImageCommand = new DelegateCommand<DriverInfoLibraryResultModel>(OnOpenFaceImage);
            ComparisonDetailsCommand = new DelegateCommand<ReportDriverInfoResultDataModel>(OnComparisonDetails);
            ClearDriverInfoResultCommand = new DelegateCommand(OnClearDriverInfoResult);
            AddBlackListCommand = new DelegateCommand(OnAddBlackList);
            DeleteBlackListCommand = new DelegateCommand(OnDeleteBlackList);
        }

        /// <summary>
        /// Opens the add dialog with the names collected so far in LsHasFace, passing the list
        /// itself.
        /// </summary>
        private void OnAddBlackList()
        {
            AddPassenger add = new AddPassenger(LsHasFace);
            add.ShowDialog();
        }

        /// <summary>
        /// Deletes the checked blacklist rows in one call with their ids joined by commas, for
        /// example "12,15"; a row without an id adds an empty entry. Nothing is sent when no row is
        /// checked, and on success the blacklist reloads from page 1.
        /// </summary>
        private async void OnDeleteBlackList()
        {
            List<string> selectIndex = new List<string>();
            foreach (DriverInfoLibraryResultModel model in BlacklistLibraryData)
            {
                if (model.IsChecked)
                {
                    selectIndex.Add(model.Id ?? "");
                }
            }

            if (selectIndex.Count > 0)
            {
                await PassengerManageHelper.Instance.DeletePassengerAsync(string.Join(",", selectIndex.ToArray()), PassengerManageHelper.Instance.currBaseUrl, PassengerManageHelper.Instance.CurrToken, (b, result) =>
                {
                    if (b)
                    {
                        ShowTip(ResourceHelper.FindKey("Ftp_DeleteSuccess"));
                        OnQueryBlackList();
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("Ftp_DeleteFail") + ": " + result);
                    }
                });
            }
        }

        private void DeleteImage(string id)
        {

        }

        private void OnClearDriverInfoResult()
        {
            DriverInfoResultData.Clear();
        }

        /// <summary>
        /// Prefers the HTTP image URL and falls back to FTP; a row with neither does nothing.
        /// </summary>
        private void OnOpenFaceImage(DriverInfoLibraryResultModel model)
        {
            if (!string.IsNullOrEmpty(model.FaceHttpUrl))
            {
                OpenWebUrl(model.FaceHttpUrl);
            }
            else if (!string.IsNullOrEmpty(model.FaceFtpUrl))
            {
                OpenWebUrl(model.FaceFtpUrl);
            }
        }

        /// <summary>
        /// Only absolute http, https or ftp URLs reach Process.Start; anything else, including
        /// relative paths or file URIs, is dropped silently.
        /// </summary>
        private static void OpenWebUrl(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeFtp))
            {
                Process.Start(uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Opens the comparison window for a row and gives its view model the live result
        /// collection, so results inserted here later also reach it.
        /// </summary>
        private void OnComparisonDetails(ReportDriverInfoResultDataModel model)
        {
            if (model != null)
            {
                DriverComparison addView = new DriverComparison(model);
                DriverComparisonViewMode vm = (DriverComparisonViewMode)addView.DataContext;
                vm.DriverInfoData = DriverInfoResultData;
                addView.ShowDialog();
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_FaceIdIsNullCannotView"));
            }
        }

        /// <summary>
        /// Opens the platform image for the selected result, once SearchFaceById has filled
        /// FaceUrl.
        /// </summary>
        private void OnOpenPlatformImage()
        {
            if (SelectReportDriverInfoResultData != null && !string.IsNullOrEmpty(SelectReportDriverInfoResultData.FaceUrl))
            {
                OpenWebUrl(SelectReportDriverInfoResultData.FaceUrl);
            }
        }

        private void OnSelectNode(DeviceNode node)
        {
            if (node == null)
            {
                return;
            }
        }

        /// <summary>
        /// Starts a fresh driver library search on page 1. InitPage is raised first, so setting
        /// CurrentPageIndex does not also call ChangePageTo and exactly one query runs; the page
        /// size here is fixed at 100.
        /// </summary>
        private void OnQuery()
        {
            InitPage = true;
            CurrentPageIndex = 1;
            QueryByPager(1, 100, "", "");
        }

        /// <summary>
        /// Handle of the native history query, 0 when none is open; it goes back to 0 whenever the
        /// query is stopped and closed.
        /// </summary>
        private int lpHand = 0;
        /// <summary>
        /// Keeps every registered callback delegate referenced from this object, so the garbage
        /// collector cannot reclaim it while native code may call it.
        /// </summary>
        private List<NetApi.FUNUserTransparentCB> lsFunc = new List<NetApi.FUNUserTransparentCB>();

        /// <summary>
        /// Queries the send history of the selected devices, online or not, within the date range
        /// and name filter. Any query still open is stopped and closed first. The native steps then
        /// run in order: open a handle, set the query info with type 2, register GetFuncData, and
        /// start; results arrive in GetFuncData.
        /// </summary>
        private void OnQueryHistory()
        {
            DevOperatorData.Clear();
            TxtSendHistoryMsg = string.Empty;
            if (lpHand != 0)
            {
                NetApi.NETCLIENT_StopDevFaceIdRelation(lpHand);
                NetApi.NETCLIENT_CloseDevFaceIdRelation(lpHand);
                lpHand = 0;
            }

            ShowBusyLoading("");
            DevOperatorData.Clear();
            string devId = GetSelectDevNo(false);
            IntPtr dtStart = SYSTEMTIME.GetInstance(DtTimeStart);
            IntPtr dtEnd = SYSTEMTIME.GetInstance(DtTimeEnd);

            NetApi.NETCLIENT_OpenDevFaceIdRelation(ref lpHand);
            NetApi.NETCLIENT_SetDevFaceIdRelationQueryInfo(lpHand, 2, devId, dtStart, dtEnd, PassengerNameHistory);

            NetApi.FUNUserTransparentCB cb = GetFuncData;
            lsFunc.Add(cb);
            NetApi.NETCLIENT_RegDevFaceIdRelationCB(lpHand, this.GetHandle(), cb);
            NetApi.NETCLIENT_StartDevFaceIdRelation(lpHand);

        }

        /// <summary>
        /// Native callback: type 1 carries history JSON and type 2 reports failure. For any type
        /// the handle is then stopped and closed on the UI thread, so the first callback ends the
        /// query.
        /// </summary>
        private void GetFuncData(int nType, string pDataBuf, int nDataLen, IntPtr pUsr)
        {
            if (nType == 1)
            {

                // An empty type 1 payload returns before the handle is closed below; the busy
                // timer then lowers the overlay.
                if (string.IsNullOrEmpty(pDataBuf))
                {
                    return;
                }

                // Parsing and list updates run on the UI thread; the list is replaced rather than
                // appended to, and rows are numbered from 1.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    DevOperatorData.Clear();
                    var passengerModel = (PassenagerGetJsonModel)JsonHelper.DeserializeJsonToObject(pDataBuf, typeof(PassenagerGetJsonModel));
                    if (passengerModel != null && passengerModel.Datas != null && passengerModel.Datas.Count > 0)
                    {
                        int index = 0;
                        foreach (PassenagerModelItem item in passengerModel.Datas)
                        {
                            index++;
                            DevOperatorData.Add(new PassenagerSendHistoryModel
                            {
                                Index = index,
                                DevName = DeviceManager.Instance.GetDevice(item.DevIDNO)?.DevName,
                                DevIDNO = item.DevIDNO,
                                FaceId = item.FaceId,
                                FaceUrl = item.faceHttpUrl,
                                Id = item.ID,
                                Name = item.Name,
                                Time = item.UpdateTime,
                                UserName = item.UserName,
                                Status = GetStatusDes(item.Status)
                            });
                        }
                        ShowOperatorData = true;
                        HideBusyLoading();
                        TxtSendHistoryMsg = string.Format("{0} {1}", DevOperatorData.Count, ResourceHelper.FindKey("Pager_records"));
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("DevFence_NoData"));
                        HideBusyLoading();
                    }
                });
            }
            else if (nType == 2)
            {
                ShowTip(ResourceHelper.FindKey("DevFence_QueryFaile"));
                HideBusyLoading();
            }
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (lpHand != 0)
                {
                    NetApi.NETCLIENT_StopDevFaceIdRelation(lpHand);
                    NetApi.NETCLIENT_CloseDevFaceIdRelation(lpHand);
                    lpHand = 0;
                }
            });
        }

        /// <summary>
        /// Maps status 0, 1 and 2 to the downloading, succeeded and failed texts; any other value
        /// gives an empty string.
        /// </summary>
        private string GetStatusDes(int type)
        {
            switch (type)
            {
                case 0:
                    return ResourceHelper.FindKey("DevDownFaceIdStatusDowning");
                case 1:
                    return ResourceHelper.FindKey("DevDownFaceIdStatusDownSuc");
                case 2:
                    return ResourceHelper.FindKey("DevDownFaceIdStatusDownFailed");
            }
            return "";
        }

        /// <summary>
        /// Reloads the blacklist from page 1 with the current filters. InitPageBlack is raised so
        /// that resetting the page index does not load a second time, and check state is cleared
        /// through both OnNoChecked and AllChecked.
        /// </summary>
        private void OnQueryBlackList()
        {
            InitPageBlack = true;

            BlacklistLibraryData.Clear();
            CurrentPageBlackIndex = 1;
            QueryBlackListByPager(1, 100, "", "", false);
            if (OnNoChecked != null)
            {
                OnNoChecked();
            }
            AllChecked = false;
        }

        private void OnSelectDev()
        {
        }

        /// <summary>
        /// Driver names seen in blacklist query results, without duplicates; it only grows and is
        /// handed to the add dialog.
        /// </summary>
        public List<string> LsHasFace;

        /// <summary>
        /// Queries one page of the platform blacklist with pictureAttr 1. A face id list marks a
        /// device follow-up, and the page size becomes the larger of 100 and the id count, so 150
        /// ids ask for 150 rows. The quote check wraps an id without quotes as 'id' and leaves a
        /// list that already has quotes unchanged.
        /// </summary>
        private void QueryBlackListByPager(int index = 1, int RecordPerPage = 100, string faceids = "", string plateIdNo = "", bool isSearchDev = false)
        {
            TxtMsg = string.Empty;
            ShowBusyLoading();
            if (!string.IsNullOrEmpty(faceids))
            {
                if (!string.IsNullOrEmpty(faceids))
                {
                    RecordPerPage = Math.Max(100, faceids.Split(',').Length);
                    if (!faceids.Contains("'"))
                    {
                        faceids = string.Format("'{0}'", faceids);
                    }
                    else
                    {
                        faceids = string.Format("{0}", faceids);
                    }
                    // A face id list takes priority over the name filter, which is cleared so the
                    // request uses FaceId.
                    PassengerName = string.Empty;
                }
                // Reached only together with a face id list; a certificate then limits the page to
                // one record.
                if (!string.IsNullOrEmpty(CertificateBlack))
                {
                    RecordPerPage = 1;
                }
            }

            // The request carries either FaceId or a quoted Name, never both: a non-empty
            // PassengerName empties FaceId.
            QueryDriverInfoLibraryModel m = new QueryDriverInfoLibraryModel
            {
                Cmd = "queryDriverInfoLibraryFromPlatform",
                Certificate = CertificateBlack?.Trim(),
                FaceId = string.IsNullOrEmpty(PassengerName) ? faceids.Trim() : "",
                Page = index,
                Count = RecordPerPage,
                Name = string.IsNullOrEmpty(PassengerName) ? "" : string.Format("'{0}'", PassengerName),
                pictureAttr = 1
            };
            // A device follow-up leaves the platform list and its check state untouched.
            if (!isSearchDev)
            {
                BlacklistLibraryData.Clear();
                AllChecked = false;
            }

            // The reply callback lowers the overlay and resets the total before the rows are added
            // on the UI thread.
            jt808.WebSocketRequest(m, data =>
            {
                HideBusyLoading();
                var rlt = JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(data);
                // Only platform searches, marked by an empty plateIdNo, set TotalBlackCount;
                // device follow-ups leave it alone.
                if (string.IsNullOrEmpty(plateIdNo))
                {
                    TotalBlackCount = 0;
                }
                if (rlt.Data != null && rlt.Data.Count > 0)
                {
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        if (string.IsNullOrEmpty(plateIdNo))
                        {
                            TotalBlackCount = rlt.Total;
                        }
                        // Row numbers continue across pages: page 3 with 100 per page starts at
                        // 201.
                        int i = 1;
                        foreach (var model in rlt.Data)
                        {
                            string faceSourceDes = string.Empty;
                            // FaceSource 0 and 1 get the local and third-party labels; any other
                            // value leaves the label blank.
                            if (model.FaceSource == 0)
                            {
                                faceSourceDes = ResourceHelper.FindKey("DriverIdentity_LocaPicture");
                            }
                            else if (model.FaceSource == 1)
                            {
                                faceSourceDes = ResourceHelper.FindKey("DriverIdentity_ThirdPartyPictures");
                            }


                            // Rows from a device search go to DeviceBlacklistData with the plate;
                            // other rows go to the platform list, and only when this is not a
                            // device search.
                            if (!string.IsNullOrEmpty(plateIdNo))
                            {
                                DeviceBlacklistData.Add(new DriverInfoLibraryResultModel
                                {
                                    Index = (index - 1) * RecordPerPage + i,
                                    PlateNo = plateIdNo,
                                    Certificate = model.certificate,
                                    FaceId = model.faceId,
                                    Id = model.Id,
                                    FaceSource = model.FaceSource,
                                    FaceSourceDes = faceSourceDes,
                                    FaceFtpUrl = model.FaceFtpUrl,
                                    FaceHttpUrl = model.FaceHttpUrl == "" ? model.FaceFtpUrl : model.FaceHttpUrl,
                                    DriverName = model.Name
                                });
                                if (!LsHasFace.Contains(model.Name))
                                {
                                    LsHasFace.Add(model.Name);
                                }
                            }
                            else
                            {
                                if (!isSearchDev)
                                {
                                    BlacklistLibraryData.Add(new DriverInfoLibraryResultModel
                                    {
                                        Index = (index - 1) * RecordPerPage + i,
                                        Certificate = model.certificate,
                                        FaceId = model.faceId,
                                        FaceSource = model.FaceSource,
                                        FaceSourceDes = faceSourceDes,
                                        FaceFtpUrl = model.FaceFtpUrl,
                                        FaceHttpUrl = model.FaceHttpUrl == "" ? model.FaceFtpUrl : model.FaceHttpUrl,
                                        DriverName = model.Name,
                                        Id = model.Id
                                    });
                                }
                                if (!LsHasFace.Contains(model.Name))
                                {
                                    LsHasFace.Add(model.Name);
                                }
                            }
                            i++;
                        }
                        // The summary counts all device rows accumulated so far;
                        // QueryBlackListByDev clears them before each device query.
                        if (DeviceBlacklistData.Count > 0)
                        {
                            TxtMsgDev = string.Format(" {0} {1}", DeviceBlacklistData.Count, ResourceHelper.FindKey("Pager_records"));
                        }
                    });
                }
                else
                {
                    // A reply with no rows shows a tip and leaves the lists as they were cleared
                    // before the request.
                    ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                }

            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure"));
            });
        }


        /// <summary>
        /// Publishes the message through ShowTipEvent; whatever subscribes to that event displays
        /// it.
        /// </summary>
        private void ShowTip(string msg)
        {
            var tipViewModel = new TipWindowViewModel()
            {
                Message = msg
            };
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(tipViewModel);
        }

        /// <summary>
        /// Queries one page of the platform driver library. With no face id list it is a user
        /// search: a FaceID is quoted and limits the page to 1 record, a certificate does the same,
        /// and the platform list is cleared. With a list it is a device follow-up that clears
        /// DeviceDriverInfoData instead.
        /// </summary>
        private void QueryByPager(int index = 1, int RecordPerPage = 100, string faceids = "", string plateIdNo = "")
        {
            ShowBusyLoading();

            if (string.IsNullOrEmpty(faceids))
            {

                if (string.IsNullOrEmpty(FaceID))
                {
                    faceids = string.Empty;
                }
                else
                {
                    RecordPerPage = 1;
                    faceids = string.Format("'{0}'", FaceID);
                }
                if (!string.IsNullOrEmpty(Certificate))
                {
                    RecordPerPage = 1;
                }

                DriverInfoLibraryData.Clear();
            }
            else
            {
                DeviceDriverInfoData.Clear();
            }
            QueryDriverInfoLibraryModel m = new QueryDriverInfoLibraryModel
            {
                Cmd = "queryDriverInfoLibraryFromPlatform",
                Certificate = Certificate?.Trim(),
                FaceId = faceids.Trim(),
                Page = index,
                Count = RecordPerPage,
            };

            // As in the blacklist query, only a search without a plate resets and sets TotalCount,
            // and the rows are added on the UI thread.
            jt808.WebSocketRequest(m, data =>
            {
                HideBusyLoading();
                var rlt = JsonConvert.DeserializeObject<QueryDriverInfoLibraryResultModel>(data);
                if (string.IsNullOrEmpty(plateIdNo))
                {
                    TotalCount = 0;
                }
                if (rlt.Data != null && rlt.Data.Count > 0)
                {
                    DispatcherHelper.UIDispatcher.Invoke(() =>
                    {
                        if (string.IsNullOrEmpty(plateIdNo))
                        {
                            TotalCount = rlt.Total;
                        }
                        // Row numbers restart at 1 on every page, unlike the blacklist list.
                        int i = 0;
                        foreach (var model in rlt.Data)
                        {
                            string faceSourceDes = string.Empty;
                            if (model.FaceSource == 0)
                            {
                                faceSourceDes = ResourceHelper.FindKey("DriverIdentity_LocaPicture");
                            }
                            else if (model.FaceSource == 1)
                            {
                                faceSourceDes = ResourceHelper.FindKey("DriverIdentity_ThirdPartyPictures");
                            }


                            i++;
                            if (!string.IsNullOrEmpty(plateIdNo))
                            {
                                DeviceDriverInfoData.Add(new DriverInfoLibraryResultModel
                                {
                                    Index = i,
                                    PlateNo = plateIdNo,
                                    Certificate = model.certificate,
                                    FaceId = model.faceId,
                                    FaceSource = model.FaceSource,
                                    FaceSourceDes = faceSourceDes,
                                    FaceFtpUrl = model.FaceFtpUrl,
                                    FaceHttpUrl = model.FaceHttpUrl == "" ? model.FaceFtpUrl : model.FaceHttpUrl,
                                    DriverName = model.Name
                                });
                            }
                            else
                            {
                                DriverInfoLibraryData.Add(new DriverInfoLibraryResultModel
                                {
                                    Index = i,
                                    Certificate = model.certificate,
                                    FaceId = model.faceId,
                                    FaceSource = model.FaceSource,
                                    FaceSourceDes = faceSourceDes,
                                    FaceFtpUrl = model.FaceFtpUrl,
                                    FaceHttpUrl = model.FaceHttpUrl == "" ? model.FaceFtpUrl : model.FaceHttpUrl,
                                    DriverName = model.Name
                                });
                            }


                        }


                    });
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("SearchResultNoData"));
                }

            }, () =>
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure"));
            });
        }

        /// <summary>
        /// Returns the selected device ids joined by commas, for example "A,B", or an empty string
        /// when nothing is selected. With isOnline true, one selected device whose IOnline is not 1
        /// makes the whole result empty, which callers report as no online device.
        /// </summary>
        private string GetSelectDevNo(bool isOnline = true)
        {
            if (VehicleTreeVm.SelectedNodes == null || VehicleTreeVm.SelectedNodes.Count == 0)
            {
                return string.Empty;
            }

            List<string> SelectDevNos = new List<string>();
            foreach (var item in VehicleTreeVm.SelectedNodes)
            {
                if ((DeviceManager.Instance.GetDevice(item.NodeId)).IOnline == 1 || !isOnline)
                {
                    SelectDevNos.Add(item.NodeId);
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Join(",", SelectDevNos);
        }

        /// <summary>
        /// Parses a JSON report and republishes it as ReportDriverInfoResultEvent, whose subscriber
        /// adds the row; empty input or input that fails to parse is dropped.
        /// </summary>
        private void OnReportDriverInfo(string jsonStr)
        {
            if (string.IsNullOrEmpty(jsonStr))
            {
                return;
            }

            var result = JsonHelper.DeserializeJsonToObject<ReportDriverInfoResultModel>(jsonStr);
            if (result == null)
            {
                return;
            }

            _eventAggregator.GetEvent<ReportDriverInfoResultEvent>().Publish(result);

        }

        /// <summary>
        /// Two-step blacklist lookup: asks the devices for their stored faces with picture
        /// attribute 1, then queries the platform for those face ids through QueryBlackListByPager
        /// as a device search. It passes the reply's PlateIdNo and a page size equal to the item
        /// count. The try covers only building and sending the request, not the reply callback.
        /// </summary>
        private void QueryBlackListByDev(string devs, int type)
        {
            try
            {
                DeviceBlacklistData.Clear();
                TxtMsgDev = string.Empty;

                QueryDriverInfoLibraryFromDevModel m = new QueryDriverInfoLibraryFromDevModel
                {
                    Cmd = "queryDriverInfoLibraryFromDev",
                    DevIdnos = devs,
                    pictureAttr = type
                };
                jt808.WebSocketRequest(m, data =>
                {
                    CommonHelper.LogDebug(data);
                    HideBusyLoading();
                    var rlt = JsonConvert.DeserializeObject<QueryDriverInfoLibraryFromDevResultModel>(data);
                    // A reply without items, or without a data object, ends in a tip; the busy
                    // overlay is already lowered by then.
                    if (rlt.data != null && rlt.data.Count >= 0)
                    {
                        if (rlt.data.items == null || rlt.data.items.Count == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("BlackListNotFound"));
                            return;
                        }

                        // The reported face ids are joined into one filter string through
                        // ToSingleQuota before the platform query.
                        string driverFaceIds = rlt.data.items.Select(n => n.FaceId).ToList().ToSingleQuota();


                        DispatcherHelper.UIDispatcher.Invoke(() =>
                        {
                            // FaceID and CertificateBlack are cleared so the follow-up platform
                            // query filters only by the face ids the device reported. Both would
                            // otherwise be added to the request.
                            FaceID = string.Empty;
                            CertificateBlack = string.Empty;
                            QueryBlackListByPager(1, rlt.data.items.Count, driverFaceIds, rlt.PlateIdNo, true);
                        });
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("DriverIdentity_NoDriverFace"));
                    }
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure"));
                });
            }
            catch (Exception ex)
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure") + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Driver counterpart of QueryBlackListByDev with picture attribute 0; the follow-up goes
        /// through QueryByPager into DeviceDriverInfoData.
        /// </summary>
        private void QueryFaceInfoByDev(string devs, int type)
        {
            try
            {
                QueryDriverInfoLibraryFromDevModel m = new QueryDriverInfoLibraryFromDevModel
                {
                    Cmd = "queryDriverInfoLibraryFromDev",
                    DevIdnos = devs,
                    pictureAttr = type
                };
                jt808.WebSocketRequest(m, data =>
                {
                    CommonHelper.LogDebug(data);
                    HideBusyLoading();
                    var rlt = JsonConvert.DeserializeObject<QueryDriverInfoLibraryFromDevResultModel>(data);
                    if (rlt.data != null && rlt.data.Count >= 0)
                    {
                        if (rlt.data.items == null || rlt.data.items.Count == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("DriverIdentity_NoDriverFace"));
                            return;
                        }

                        string driverFaceIds = rlt.data.items.Select(n => n.FaceId).ToList().ToSingleQuota();


                        DispatcherHelper.UIDispatcher.Invoke(() =>
                        {
                            // Clearing the user filters keeps the certificate out of the follow-up
                            // request, which otherwise reads Certificate.
                            FaceID = string.Empty;
                            Certificate = string.Empty;
                            QueryByPager(1, rlt.data.items.Count, driverFaceIds, rlt.PlateIdNo);
                        });
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("DriverIdentity_NoDriverFace"));
                    }
                }, () =>
                {
                    ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure"));
                });
            }
            catch (Exception ex)
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_QueryFailure") + ":" + ex.Message);
            }
        }


        /// <summary>
        /// Requires every selected device to be online before asking them for blacklist faces.
        /// </summary>
        private void OnQueryBlackListByDev()
        {
            string devs = GetSelectDevNo(true);
            if (string.IsNullOrEmpty(devs))
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_PleaseSelectOnlineDevice"));
                return;
            }

            ShowBusyLoading();
            QueryBlackListByDev(devs, 1);
        }

        /// <summary>
        /// Requires every selected device to be online before asking them for driver faces; the
        /// device list is cleared first.
        /// </summary>
        private void OnQueryDriverByDev()
        {

            string devs = GetSelectDevNo(true);
            if (string.IsNullOrEmpty(devs))
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_PleaseSelectOnlineDevice"));
                return;
            }
            DeviceDriverInfoData.Clear();
            ShowBusyLoading();
            QueryFaceInfoByDev(devs, 0);
        }
        /// <summary>
        /// Uploads blacklist images from a chosen folder and all its subfolders. A file qualifies
        /// if its name ends in .jpg in any case, contains none of # ! * %, and is at most 1 MiB
        /// (1,048,576 bytes). Each upload result updates TxtMsg, and a successful result flagged as
        /// last reloads the blacklist on the UI thread.
        /// </summary>
        private async void OnImportBlackList()
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    var files = System.IO.Directory.GetFiles(folderDialog.SelectedPath, "*.*", System.IO.SearchOption.AllDirectories);
                    lsSelectFiles.Clear();

                    foreach (var item in files)
                    {
                        string name = Path.GetFileName(item);
                        if (name.ToLower().EndsWith(".jpg"))
                        {
                            if (!name.Contains("#") && !name.Contains("!") && !name.Contains("*") && !name.Contains("%"))
                            {
                                FileInfo fi = new FileInfo(item);
                                if (fi.Length <= 1024 * 1024)
                                {
                                    lsSelectFiles.Add(item);
                                }
                            }
                        }
                    }

                    if (lsSelectFiles.Count > 0)
                    {
                        await PassengerManageHelper.Instance.UpLoadImgList(lsSelectFiles, PassengerManageHelper.Instance.currBaseUrl, PassengerManageHelper.Instance.CurrToken, (result, msg, isLast) =>
                        {
                            if (result)
                            {
                                TxtMsg = ResourceHelper.FindKey("SelectMultiSaveStatusUploadSuccess") + ": " + msg;
                                timerShowMsg.Start();
                                if (isLast)
                                {
                                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                                    {
                                        OnQueryBlackList();
                                    });
                                }
                            }
                            else
                            {
                                TxtMsg = ResourceHelper.FindKey("OffUpUpFail") + ":" + msg;
                                timerShowMsg.Start();
                            }
                        });
                    }
                    else
                    {
                        ShowTip(ResourceHelper.FindKey("DriverIdentity_NoFacePictureSelected"));
                    }
                }
            }
        }

        /// <summary>
        /// Paths chosen by the most recent import, cleared at the start of each import.
        /// </summary>
        List<string> lsSelectFiles = new List<string>();

        /// <summary>
        /// Sends the checked blacklist faces to the selected online devices with PictureAttr 1.
        /// Each face uses its HTTP URL with protocal 1 when there is one, otherwise its FTP URL
        /// with protocal 0, whatever SelectProtocal says. Status is cleared on the checked rows
        /// first.
        /// </summary>
        private void OnSendBlackList()
        {
            bool isCheckEmpty = true;
            if (BlacklistLibraryData.Count == 0)
            {
                isCheckEmpty = true;
            }
            else
            {
                foreach (DriverInfoLibraryResultModel model in BlacklistLibraryData)
                {
                    if (model.IsChecked)
                    {
                        model.Status = string.Empty;
                        isCheckEmpty = false;
                    }
                }
            }


            // No checked row, including an empty list, stops here before the overlay is shown.
            if (isCheckEmpty)
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_NoFacePictureSelected"));//没有选择人脸图片，请先选择一张人脸图片。
                return;
            }
            ShowBusyLoading(ResourceHelper.FindKey("DriverIdentity_Sending"));
            List<DriverInfoLibraryItemSend> driverInfos = new List<DriverInfoLibraryItemSend>();
            foreach (DriverInfoLibraryResultModel model in BlacklistLibraryData)
            {
                if (model.IsChecked)
                {
                    string url = string.IsNullOrEmpty(model.FaceHttpUrl) ? model.FaceFtpUrl : model.FaceHttpUrl;
                    driverInfos.Add(new DriverInfoLibraryItemSend
                    {
                        certificate = model.Certificate,
                        faceId = model.FaceId,
                        faceUrl = url,
                        faceSource = model.FaceSource,
                        protocal = string.IsNullOrEmpty(model.FaceHttpUrl) ? 0 : 1
                    });
                }
            }

            string devIdNo = GetSelectDevNo(true);
            // When no online device is selected, the busy flag is cleared directly.
            if (devIdNo == string.Empty)
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_PleaseSelectOnlineDevice"));
                IsBusy = false;
                return;
            }

            string sendCmd = "sendDriverInfoLibrary";
            // The command is chosen from the first selected device alone: PeripheralProtocol 7
            // switches the whole batch to xiangSendDriverInfoLibrary.
            if (DeviceManager.Instance.GetDevice(VehicleTreeVm.SelectedNodes[0].NodeId).PeripheralProtocol == 7)
            {
                sendCmd = "xiangSendDriverInfoLibrary";
            }

            var libraryModel = new SendDriverInfoLibraryModel
            {
                Cmd = sendCmd,
                Count = driverInfos.Count,
                DevIdnos = GetSelectDevNo(true),
                Operation = SelectOperator,
                DriverInfo = driverInfos,
                PictureAttr = 1
            };

            // Reply status 0 means success; otherwise the reply's Message is shown. Both outcomes,
            // and a failure, lower the overlay on the UI thread.
            jt808.WebSocketRequest(libraryModel, data =>
            {
                CommonHelper.LogDebug(" Send BlackList:" + data);
                var rlt = JsonConvert.DeserializeObject<DriverInfoLibraryItemSendResult>(data);
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    HideBusyLoading();
                    if (rlt.status == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("DriverIdentity_SendSuccessful"));
                    }
                    else
                    {
                        ShowTip(rlt.Message);
                    }
                }));
            }, () =>
            {
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("DriverIdentity_SendFailure"));
                }));
            });
        }

        /// <summary>
        /// Sends the checked driver library faces to the selected online devices with the URL and
        /// protocal that SelectProtocal picks: 0 sends FaceFtpUrl and 1 sends FaceHttpUrl. Progress
        /// events later mark the rows with a matching FaceId as completed.
        /// </summary>
        private void OnSend()
        {
            bool isCheckEmpty = true;
            if (DriverInfoLibraryData.Count == 0)
            {
                isCheckEmpty = true;
            }
            else
            {
                foreach (DriverInfoLibraryResultModel model in DriverInfoLibraryData)
                {
                    if (model.IsChecked)
                    {
                        model.Status = string.Empty;
                        isCheckEmpty = false;
                    }
                }
            }
            if (isCheckEmpty)
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_NoFacePictureSelected"));//没有选择人脸图片，请先选择一张人脸图片。
                return;
            }
            ShowBusyLoading(ResourceHelper.FindKey("DriverIdentity_Sending"));//正在发送...
            List<DriverInfoLibraryItemSend> driverInfos = new List<DriverInfoLibraryItemSend>();
            foreach (DriverInfoLibraryResultModel model in DriverInfoLibraryData)
            {
                if (model.IsChecked)
                {
                    string url = SelectProtocal == 0 ? model.FaceFtpUrl : model.FaceHttpUrl;
                    driverInfos.Add(new DriverInfoLibraryItemSend
                    {
                        certificate = model.Certificate,
                        faceId = model.FaceId,
                        faceUrl = url,
                        faceSource = model.FaceSource,
                        protocal = SelectProtocal
                    });
                }
            }

            string devIdNo = GetSelectDevNo(true);
            if (devIdNo == string.Empty)
            {
                ShowTip(ResourceHelper.FindKey("DriverIdentity_PleaseSelectOnlineDevice"));
                IsBusy = false;
                return;
            }

            string sendCmd = "sendDriverInfoLibrary";
            if (DeviceManager.Instance.GetDevice(VehicleTreeVm.SelectedNodes[0].NodeId).PeripheralProtocol == 7)
            {
                sendCmd = "xiangSendDriverInfoLibrary";
            }

            var libraryModel = new SendDriverInfoLibraryModel
            {
                Cmd = sendCmd,
                Count = driverInfos.Count,
                DevIdnos = GetSelectDevNo(),
                Operation = SelectOperator,
                DriverInfo = driverInfos
            };

            // This request also passes 30000 as an extra argument, which the blacklist send does
            // not.
            jt808.WebSocketRequest(libraryModel, data =>
            {
                CommonHelper.LogDebug(data);
                var rlt = JsonConvert.DeserializeObject<DriverInfoLibraryItemSendResult>(data);
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    HideBusyLoading();
                    if (rlt.status == 0)
                    {
                        ShowTip(ResourceHelper.FindKey("DriverIdentity_SendSuccessful"));
                    }
                    else
                    {
                        ShowTip(rlt.Message);
                    }
                }));
            }, () =>
            {
                DispatcherHelper.UIDispatcher.BeginInvoke(new Action(() =>
                {
                    HideBusyLoading();
                    ShowTip(ResourceHelper.FindKey("DriverIdentity_SendFailure"));
                }));
            },30000);
        }


        /// <summary>
        /// Raises the overlay with the given text, or the searching text when it is empty, and
        /// enables the 10-second timeout, all through CheckBeginInvokeOnUI so that socket and
        /// native callbacks can call it.
        /// </summary>
        private void ShowBusyLoading(string msg = "")
        {
            if (string.IsNullOrEmpty(msg))
            {
                msg = ResourceHelper.FindKey("BusySearching");//正在查询...
            }
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
            {
                timer.Enabled = true;
                IsBusy = true;
                LoadingText = msg;
            }));
        }

        /// <summary>
        /// Lowers the overlay and disables the timeout timer, also through the UI dispatcher.
        /// </summary>
        private void HideBusyLoading()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(new Action(() =>
           {
               IsBusy = false;
               timer.Enabled = false;
           }));
        }
    }
}
