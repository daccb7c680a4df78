/*
 * A dialog view model for terminal geofences: it queries fence operation history, reads back the
 * fences stored on one terminal, lists the client's own fences, and sends fence sets to terminals.
 * SelectType picks one of three views, and OnQuery runs the matching path: a native history-query
 * handle, a ParamSetHelper parameter read, or a local FenceHelper list. Sending gathers the
 * checked DevFenceData rows and converts their coordinates to WGS84 as integer micro-degrees. It
 * writes them as JSON to a timestamped file, uploads that file natively, and on upload finish
 * starts a multi-device offline task whose completion hides the busy state and removes deleted
 * rows. Native handles and callback delegates live in fields shared by these paths, and
 * ShowBusyLoading starts a 40-second timer that HideBusyLoading stops.
 */
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.Device.Model;
using NewClientWpf.Modules.Device.ViewModel.AiParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows.Input;
using static NewClientWpf.Apis.NetApi;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// 终端围栏管理
    /// </summary>
    public class DeviceFenceManageViewModel : BaseDialogViewModel
    {
        #region  构造
        /// <summary>
        /// Assigned in InitIoc; ShowTip and both device-selection requests publish through it, so
        /// InitIoc must run before any of them.
        /// </summary>
        private IEventAggregator _eventAggregator;
        private AppGlobalData _appGlobalData;

        /// <summary>
        /// Built in the constructor with checkable nodes and the dialog's device as DefSelectDev;
        /// OnSelectDev passes that default to the selection dialog and GetSelectDevNo reads its
        /// SelectedNodes.
        /// </summary>
        public VehicleTreeViewModel VehicleTreeVm { get; set; }

        /// <summary>
        /// The three localized query types, listed in the same order as the SelectType cases 0
        /// (operation record), 1 (terminal fence list) and 2 (system fence list) handled in
        /// OnQuery.
        /// </summary>
        public ObservableCollection<KeyValueModel> TypeData { get; set; }
        /// <summary>
        /// Rebuilt by LoadFence on every SelectType change: the first entry is the checked "all
        /// fences" item with Value "0", followed by one entry per non-point fence whose Value is
        /// the marker id as text.
        /// </summary>
        private ObservableCollection<KeyValueModelSupportCheck> _fenceData;
        public ObservableCollection<KeyValueModelSupportCheck> FenceData
        {
            get { return _fenceData; }
            set { Set(() => FenceData, ref _fenceData, value); }
        }
        /// <summary>
        /// Rows for the terminal or system fence list; their IsChecked flags decide which fences
        /// ProcessSendFence packs, and deleted rows are removed here once the terminal task
        /// completes.
        /// </summary>
        public ObservableCollection<DevFenceModel> DevFenceData { get; set; }
        /// <summary>
        /// Operation-history rows filled on the UI thread by GetData and GetDataHostory; cleared on
        /// every SelectType change and before each type-0 query.
        /// </summary>
        public ObservableCollection<OperatorInfo> DevOperatorData { get; set; }

        private KeyValueModelSupportCheck _currFence;
        public KeyValueModelSupportCheck CurrFence
        {
            get { return _currFence; }
            set { Set(() => CurrFence, ref _currFence, value); }
        }

        private bool _showOperator;
        private IJt808NetService jt808 = ServiceLocator.Current.GetInstance<IJt808NetService>();
        /// <summary>
        /// Each type-0 query appends its history callback delegate here, keeping it reachable while
        /// native code may still call it; the list grows by one per query.
        /// </summary>
        private List<FUNUserTransparentCB> lsFUN = new List<FUNUserTransparentCB>();
        /// <summary>
        /// Refilled by OnQuery from the checked FenceData values; a checked "all fences" item
        /// contributes 0.
        /// </summary>
        private List<int> lsFenceIds = new List<int>();
        private string selectDevId = string.Empty;
        /// <summary>
        /// Rows to drop from DevFenceData after a delete succeeds; filled by OnSendDeleteToDev and
        /// consumed by FUNDownDataCBPLSet.
        /// </summary>
        private List<DevFenceModel> lsDelFence=new List<DevFenceModel>();
        /// <summary>
        /// Device ids of the pending send, set in ProcessSendFence and read later in FUNMsgCB to
        /// build the batch task, so it must hold the same devices until the upload finishes.
        /// </summary>
        private List<string> lsSelectDev = new List<string>();
        /// <summary>
        /// Reset to -1 at each upload start; FUNMsgCB drops a progress message whose value equals
        /// it.
        /// </summary>
        private int percent = -1;

        public bool ShowOperator
        {
            get { return _showOperator; }
            set { Set(() => ShowOperator, ref _showOperator, value); }
        }
        private string _DevName;
        public string DevName
        {
            get { return _DevName; }
            set { Set(() => DevName, ref _DevName, value); }
        }

        private string _PassengerNameHistory;
        public string PassengerNameHistory
        {
            get { return _PassengerNameHistory; }
            set { Set(() => PassengerNameHistory, ref _PassengerNameHistory, value); }
        }

        private string _DevNameHistory;
        public string DevNameHistory
        {
            get { return _DevNameHistory; }
            set { Set(() => DevNameHistory, ref _DevNameHistory, value); }
        }
        private int _selectType;

        /// <summary>
        /// Switches the dialog between the three query views and clears both result grids each
        /// time, so results never stay visible under a different type.
        /// </summary>
        public int SelectType
        {
            get { return _selectType; }
            set
            {
                // Runs before the new value is stored, so any change, even to the same type,
                // rebuilds FenceData and resets the fence checkboxes to "all fences".
                LoadFence();
                Set(() => SelectType, ref _selectType, value);
                #region 清空
                // All three grid flags go false first because each grid flag's setter only clears
                // the others when set to true.
                this.ShowDevFenceData = false;
                this.ShowOperatorData = false;
                this.ShowFenceData = false;
                #endregion
                // Type 0 (operation record) shows the device, fence and time filters with the
                // operation grid.
                if (value == 0)
                {
                    this.ShowDevName = true;
                    this.ShowFenceName = true;
                    this.ShowTime = true;
                    this.ShowOperatorData = true;
                }
                else if (value == 1)
                {
                    this.ShowDevName = true;
                    this.ShowFenceName = false;
                    this.ShowTime = false;
                    this.ShowDevFenceData = true;
                    if (DevName.Contains(","))
                    {
                        this.selectDevs.Clear();
                        this.DevName = string.Empty;
                        this.CurrDev = null;
                    }
                }
                else if (value == 2)
                {
                    this.ShowDevName = false;
                    this.ShowFenceName = false;
                    this.ShowTime = false;
                    this.ShowFenceData = true;
                }
                this.DevFenceData.Clear();
                this.DevOperatorData.Clear();
            }
        }
        private bool _showDevName;
        public bool ShowDevName
        {
            get { return _showDevName; }
            set { Set(() => ShowDevName, ref _showDevName, value); }
        }
        private bool _showFenceName;
        public bool ShowFenceName
        {
            get { return _showFenceName; }
            set { Set(() => ShowFenceName, ref _showFenceName, value); }
        }
        private bool _ShowTime;
        public bool ShowTime
        {
            get { return _ShowTime; }
            set { Set(() => ShowTime, ref _ShowTime, value); }
        }
        private int _SelectOperator;
        public int SelectOperator
        {
            get { return _SelectOperator; }
            set { Set(() => SelectOperator, ref _SelectOperator, value); }
        }


        private DateTime _DtTimeStart;
        public DateTime DtTimeStart
        {
            get { return _DtTimeStart; }
            set { Set(() => DtTimeStart, ref _DtTimeStart, value); }
        }
        private DateTime _DtTimeEnd;
        public DateTime DtTimeEnd
        {
            get { return _DtTimeEnd; }
            set { Set(() => DtTimeEnd, ref _DtTimeEnd, value); }
        }
        /// <summary>
        /// ShowFenceData, ShowOperatorData and ShowDevFenceData are mutually exclusive: setting one
        /// to true turns the other two off, while setting one to false changes nothing else.
        /// </summary>
        private bool _showFenceData;

        public bool ShowFenceData
        {
            get { return _showFenceData; }
            set
            {
                Set(() => ShowFenceData, ref _showFenceData, value);
                if (value)
                {
                    ShowOperatorData = false;
                    ShowDevFenceData = false;
                }
            }
        }
        private bool _showOperatorData;

        public bool ShowOperatorData
        {
            get { return _showOperatorData; }
            set
            {
                Set(() => ShowOperatorData, ref _showOperatorData, value);
                if (value)
                {
                    ShowDevFenceData = false;
                    ShowFenceData = false;
                }
            }
        }
        private bool _ShowDevFenceData;
        public bool ShowDevFenceData
        {
            get { return _ShowDevFenceData; }
            set
            {
                Set(() => ShowDevFenceData, ref _ShowDevFenceData, value);
                if (value)
                {
                    ShowFenceData = false;
                    ShowOperatorData = false;
                }
            }
        }
        #endregion

        #region IOC/命令
        /// <summary>
        /// IOC
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appGlobalData = ServiceLocator.Current.GetInstance<AppGlobalData>();
        }
        public ICommand CloseCommand { get; private set; }
        /// <summary>
        /// Created in InitCommand; the four send commands take the clicked DevFenceModel row as
        /// their parameter.
        /// </summary>
        public DelegateCommand QueryCommand { get; private set; }
        public DelegateCommand<DevFenceModel> SendAddToDevCommand { get; private set; }
        public DelegateCommand<DevFenceModel> SendEditToDevCommand { get; private set; }
        public DelegateCommand<DevFenceModel> SendDeleteToDevCommand { get; private set; }
        public DelegateCommand<DevFenceModel> SendOverwriteToDevCommand { get; private set; }
        public DelegateCommand SelectDevCommand { get; private set; }
        #endregion

        #region 属性
        public string FaceID
        {
            get { return _faceId; }
            set { Set(() => FaceID, ref _faceId, value); }
        }
        public string Certificate
        {
            get { return _certificate; }
            set { Set(() => Certificate, ref _certificate, value); }
        }
        private string _loadingText;
        public string LoadingText
        {
            get { return _loadingText; }
            set { Set(() => LoadingText, ref _loadingText, value); }
        }
        private string _faceId;
        private string _certificate;
        /// <summary>
        /// Created in the constructor with a 40,000 ms interval; enabled by ShowBusyLoading and
        /// disabled by HideBusyLoading, so it only fires when no result or failure callback arrives
        /// in time.
        /// </summary>
        private Timer timer;

        private string _SelectFence;

        public string SelectFence
        {
            get { return _SelectFence; }
            set { Set(() => SelectFence, ref _SelectFence, value); }
        }
        #endregion

        #region
        /// <summary>
        /// Single target device for the terminal-list query and for deletes; set from the dialog's
        /// device, replaced by the first device picked in OnSelectDev, and cleared when type 1
        /// drops a multi-selection.
        /// </summary>
        private DeviceNode CurrDev { get; set; }
        /// <summary>
        /// Remembered when a send starts so FUNMsgCB, which runs after the upload finishes, can
        /// choose the matching file type for the batch task.
        /// </summary>
        private int CurrFenceOptType;
        #endregion

        /// <summary>
        /// Devices for the operation-history query; starts with just the dialog's device and is
        /// replaced by each device-selection result.
        /// </summary>
        private List<DeviceNode> selectDevs=new List<DeviceNode>();
        /// <summary>
        /// The steps run in a fixed order: commands and services come first, then the three
        /// collections, and only then SelectType = 0. Its setter calls LoadFence and clears
        /// DevFenceData and DevOperatorData, so those collections must already exist.
        /// </summary>
        public DeviceFenceManageViewModel(string devID)
        {
            selectDevs.Add(new DeviceNode() { NodeId= devID}); 
            timer = new Timer(40000);
            timer.Elapsed += Timer_Elapsed;
            // Formatting to a date string and parsing back cuts the time of day, so the default
            // range runs from midnight seven days ago to 23:59:59 today; for a dialog opened on
            // day D the range is D-7 00:00:00 to D 23:59:59.
            DtTimeStart = Convert.ToDateTime(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
            DtTimeEnd = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:59:59"));
            InitIoc();
            InitCommand();
            CurrFence = new KeyValueModelSupportCheck();
            VehicleTreeVm = new VehicleTreeViewModel()
            {
                IsSupportCheck = true,
                ShowChannels = false,
                IsOnlyShowOnline = false,
                IsJtDevOnly = false,
                SelectNodeChangedCommand = new DelegateCommand<DeviceNode>(OnSelectNode)
            };
            VehicleTreeVm.DefSelectDev = devID;
            DeviceModel device = DeviceManager.Instance.GetDevice(devID);
            CurrDev = new DeviceNode() { NodeId = device.DevID };
            DevName = device.DevName;
            FenceData = new ObservableCollection<KeyValueModelSupportCheck>();
            DevFenceData = new ObservableCollection<DevFenceModel>();
            DevOperatorData = new ObservableCollection<OperatorInfo>();
            TypeData = new ObservableCollection<KeyValueModel>() {
                new KeyValueModel
                    () {
                        Name = ResourceHelper.FindKey("DevFence_FenceSendRecord"),
                        Value = "3"
                    },
                new KeyValueModel()
                    {
                        Name = ResourceHelper.FindKey("DevFence_DevHasSendByDev") ,
                        Value = "4"
                    },
                new KeyValueModel()
                    {
                        Name = ResourceHelper.FindKey("DevFence_CurrUserFence") ,
                        Value = "5"
                    }
            };
            SelectType = 0;
        }

        /// <summary>
        /// Raised on a timer thread after 40 seconds of busy state; it clears the busy overlay and
        /// reports a query timeout.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            HideBusyLoading();
            ShowTip(ResourceHelper.FindKey("DevFence_QueryOverTime"));
        }

        /// <summary>
        /// Fills FenceData with the "all fences" item first and then every fence except MarkerType
        /// 1, which GetFenceType labels as a point. Only the real fences get OnSelectFence as their
        /// OnAction, so toggling "all fences" alone does not refresh SelectFence.
        /// </summary>
        private void LoadFence()
        {
            FenceData.Clear();
            FenceData.Add(new KeyValueModelSupportCheck()
            {
                Name = ResourceHelper.FindKey("AllFence"),
                Value = "0",
                IsChecked = true
            });
            FenceHelper.Instance.GetFenceList().ForEach(x =>
            {
                if (x.MarkerType != 1)
                    FenceData.Add(new KeyValueModelSupportCheck()
                    {
                        Name = x.MarkerName,
                        Value =x.MarkerId.ToString(),
                        OnAction=OnSelectFence
                    });
            });
        }

        /// <summary>
        /// The select argument is ignored; the summary is recomputed from every checked entry, so
        /// with "all fences" and a fence named A checked, SelectFence becomes the two names joined
        /// by a comma.
        /// </summary>
        private void OnSelectFence(bool select)
        {
            List<string> lsSelectFence = new List<string>();
            foreach (KeyValueModelSupportCheck item in FenceData)
            {
                if (item.IsChecked)
                {
                    lsSelectFence.Add(item.Name);
                }
            }
            this.SelectFence= string.Join(",", lsSelectFence);
        }

        #region 方法
        /// <summary>
        /// 查询终端围栏信息
        /// </summary>
        /// <param name="devId"></param>
        private void SeachDevFence(string devId)
        {
            if (DeviceManager.Instance.GetDevice(devId)?.IOnline == 0)
            {
                ShowTip(ResourceHelper.FindKey("DevOffline"));
                HideBusyLoading();
                return;
            }
            // Removing before adding keeps exactly one OnGetPar subscription however many times
            // the query is repeated.
            ParamSetHelper.Instance.OnGetParam-= OnGetPar;
            ParamSetHelper.Instance.OnGetParam+= OnGetPar;
            ParamSetHelper.Instance.GetAiParameter(devId, ConstDef.GPS_OFL_TYPE_FENCE_JSON);
        }

        /// <summary>
        /// Handles the terminal's fence parameter reply: the JSON is parsed on the calling thread
        /// and DevFenceData is rebuilt on the UI thread. Entries with area id 0 are skipped, and so
        /// are ids that FenceHelper does not know, so the grid lists only fences that also exist in
        /// the client.
        /// </summary>
        private void OnGetPar(bool isSueeess, string par)
        {
            if (isSueeess)
            {
                DeviceFenceModel model = (DeviceFenceModel)JsonHelper.DeserializeJsonToObject(par, typeof(DeviceFenceModel));
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    this.DevFenceData.Clear();
                    foreach (var item in model.Data)
                    {
                        if (item.Area_prop.Id == 0) 
                            continue;
                        var fence = FenceHelper.Instance.GetFence(item.Area_prop.Id);
                        if (fence != null)
                        {
                            this.DevFenceData.Add(new DevFenceModel()
                            {
                                IsChecked = false,
                                FenceName = fence.MarkerName,
                                Id = fence.MarkerId,
                                FenceType = GetFenceType(fence.MarkerType),
                                iFenceType=fence.MarkerType,
                                AlarmDes = MapOBNETRA_AlarmTypeAreaDes.GetDes(fence.TabType)
                            });
                        }
                    }
                });

                HideBusyLoading();
            }
            else
            {
                ShowTip(ResourceHelper.FindKey("DevFence_QueryFaile"));
                HideBusyLoading();
            }
        }

        /// <summary>
        /// 注册命令
        /// </summary>
        private void InitCommand()
        {
            this.QueryCommand = new DelegateCommand(OnQuery);
            this.SelectDevCommand = new DelegateCommand(OnSelectDev);
            SendAddToDevCommand = new DelegateCommand<DevFenceModel>(OnSendAddToDev);
            SendEditToDevCommand = new DelegateCommand<DevFenceModel>(OnSendEditToDev);
            SendDeleteToDevCommand = new DelegateCommand<DevFenceModel>(OnSendDeleteToDev);
            this.SendOverwriteToDevCommand = new DelegateCommand<DevFenceModel>(OnSendOverwriteToDev);
        }

        /// <summary>
        /// Publishes a tip through the event aggregator; it is also called from native and timer
        /// callbacks, off the UI thread.
        /// </summary>
        private void ShowTip(string msg)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
            {
                Message = msg
            });
        }

        private void OnSendEditToDev(DevFenceModel fenceModel)
        {
            OnSendToDev(fenceModel, FenceOptType.Edit);
        }

        private void OnSendAddToDev(DevFenceModel fenceModel)
        {
            OnSendToDev(fenceModel, FenceOptType.Add);
        }

        private void OnSendDeleteToDev(DevFenceModel fenceModel)
        {
            // The clicked row is marked before the send, so it goes out with the checked rows.
            // lsDelFence is built afterwards from the same rows, which are removed from
            // DevFenceData once the terminal confirms.
            fenceModel.IsChecked = true;
            OnSendToDev(fenceModel, FenceOptType.Delete);
            lsDelFence.Clear();
            //删除列表
            foreach (DevFenceModel item in DevFenceData)
            {
                if (item.IsChecked)
                {
                    lsDelFence.Add(item);
                }
            }
            // The clicked row is normally already in the list after being checked; this adds it
            // only when it is not a member of DevFenceData.
            if (!lsDelFence.Contains(fenceModel))
            {
                lsDelFence.Add(fenceModel);
            }
        }
        private void OnSendOverwriteToDev(DevFenceModel fenceModel)
        {
            OnSendToDev(fenceModel, FenceOptType.OverWrite);
        }

        /// <summary>
        /// 处理下发围栏到终端
        /// </summary>
        private void ProcessSendFence(DevFenceModel fenceModel, List<DeviceNode> devices, int type)
        {
            // Rebuilt on every call; FUNMsgCB later reads these ids to address the batch task.
            lsSelectDev.Clear();
            foreach (var item in devices)
            {
                lsSelectDev.Add(item.NodeId);
            }
            DeviceFenceModel model = new DeviceFenceModel();
            model.optType = type;
            List<DevFenceModel> lsFence = new List<DevFenceModel>();
            foreach (DevFenceModel item in DevFenceData)
            {
                if (item.IsChecked)
                {
                    lsFence.Add(item);
                }
            }
            if (lsFence.Count == 0)
            {
                lsFence.Add(fenceModel);
            }
            if (lsFence.Count > 16)
            {
                ShowTip(ResourceHelper.FindKey("DevFence_SendMax16"));
                HideBusyLoading();
                return;
            }
            model.Data = new List<DeviceFenceData>();
            // Each fence's comma-separated coordinates are first converted to WGS84 with the map
            // type captured in OnSendToDev, then each degree is multiplied by 1,000,000 and
            // truncated to an int: for example 22.543210 becomes 22543210.
            foreach (DevFenceModel item in lsFence)
            {
                // A rectangle goes out as two corners: the first converted point in left_top_point
                // and the second in lat/lon.
                if (item.iFenceType == FenceType.Rectangle)   //矩形
                {
                    MarkerModel fence = FenceHelper.Instance.GetFence(Convert.ToUInt32(item.Id));
                    string latitude = fence.Latitude;
                    string lonitude = fence.Longitude;
                    ConvertToWGS(mapType, fence.Latitude, fence.Longitude, ref latitude, ref lonitude);
                    string[] arrLatitude = latitude.Split(',');
                    string[] arrLonitude = lonitude.Split(',');

                    model.Data.Add(new DeviceFenceData()
                    {
                        fenceType = item.iFenceType,
                        left_top_point = new List<BB_POINT_S>() {
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32(arrLatitude[0].ToDouble() * 1000000),
                                lon = Convert.ToInt32(arrLonitude[0].ToDouble() * 1000000),
                                road_width = 0
                            }
                        },
                        lat = Convert.ToInt32(arrLatitude[1].ToDouble() * 1000000),
                        lon = Convert.ToInt32(arrLonitude[1].ToDouble() * 1000000),
                        vertex_arrlen = 0,
                        alarmType=fence.TabType,
                        inflection_arrlen = 0,
                        radius = 0,
                        Area_prop = new BB_AREA_PROP_S() { Id=item.Id}
                    });
                }
                else if (item.iFenceType == FenceType.Line)  //线路
                {
                    MarkerModel fence = FenceHelper.Instance.GetFence(Convert.ToUInt32(item.Id));
                    string latitude = fence.Latitude;
                    string lonitude = fence.Longitude;
                    ConvertToWGS(mapType, fence.Latitude, fence.Longitude, ref latitude, ref lonitude);
                    string[] arrLatitude = latitude.Split(',');
                    string[] arrLonitude = lonitude.Split(',');
                    model.Data.Add(new DeviceFenceData()
                    {
                        fenceType = 4,//线路
                        left_top_point = new List<BB_POINT_S>() {
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32(arrLatitude[0].ToDouble() * 1000000),
                                lon = Convert.ToInt32(arrLonitude[0].ToDouble() * 1000000),
                                road_width = 60
                            }
                        },
                        lat = 0,
                        lon = 0,
                        vertex_arrlen = 0,
                        inflection_arrlen = arrLonitude.Length,
                        radius = 0,
                        alarmType=fence.TabType,
                        Area_prop=new BB_AREA_PROP_S() { Id=item.Id}
                    });
                    // Points are added only when the latitude and longitude lists have the same
                    // length.
                    if (arrLatitude.Length == arrLonitude.Length && arrLonitude.Length != 0)
                    {
                        for (int i = 0; i < arrLatitude.Length; i++)
                        {
                            model.Data[model.Data.Count - 1].left_top_point.Add(
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32((arrLatitude[i].ToDouble() * 1000000).ToString()),
                                lon = Convert.ToInt32(arrLonitude[i].ToDouble() * 1000000),
                                road_width = 60
                            });
                        }

                    }

                }
                else if (item.iFenceType == FenceType.Circle)  //圆形
                {
                    MarkerModel fence = FenceHelper.Instance.GetFence(item.Id);
                    string latitude = fence.Latitude;
                    string lonitude = fence.Longitude;
                    ConvertToWGS(mapType, fence.Latitude, fence.Longitude, ref latitude, ref lonitude);
                    string[] arrLatitude = latitude.Split(',');
                    string[] arrLonitude = lonitude.Split(',');
                    model.Data.Add(new DeviceFenceData()
                    {
                        fenceType = item.iFenceType,
                        lat = Convert.ToInt32(latitude.ToDouble() * 1000000),
                        lon = Convert.ToInt32(lonitude.ToDouble() * 1000000),
                        vertex_arrlen = 0,
                        alarmType = fence.TabType,
                        inflection_arrlen = arrLonitude.Length,
                        radius = (int)fence.Radius,
                        Area_prop = new BB_AREA_PROP_S() { Id = item.Id }
                    });
                    if (arrLatitude.Length == arrLonitude.Length && arrLonitude.Length != 0)
                    {
                        for (int i = 0; i < arrLatitude.Length; i++)
                        {
                            model.Data[model.Data.Count - 1].left_top_point.Add(
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32(arrLatitude[i].ToDouble() * 1000000),
                                lon = Convert.ToInt32(arrLonitude[i].ToDouble() * 1000000),
                                road_width = 0
                            });
                        }

                    }

                }
                else if (item.iFenceType == FenceType.Polygon)  //多边形
                {
                    MarkerModel fence = FenceHelper.Instance.GetFence(Convert.ToUInt32(item.Id));
                    model.Data.Add(new DeviceFenceData()
                    {
                        fenceType = item.iFenceType,
                        left_top_point = new List<BB_POINT_S>(),
                        vertex_arrlen = fence.Latitude.Split(',').Length,
                        inflection_arrlen = 0,
                        radius = 0,
                        alarmType=fence.TabType,
                        Area_prop=new BB_AREA_PROP_S() { Id=item.Id}
                    });

                    string latitude = fence.Latitude;
                    string lonitude = fence.Longitude;
                    ConvertToWGS(mapType, fence.Latitude, fence.Longitude, ref latitude, ref lonitude);
                    string[] arrLatitude = latitude.Split(',');
                    string[] arrLonitude = lonitude.Split(',');
                    if (arrLatitude.Length == arrLonitude.Length && arrLonitude.Length != 0)
                    {
                        for (int i = 0; i < arrLatitude.Length; i++)
                        {
                            model.Data[model.Data.Count - 1].left_top_point.Add(
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32(arrLatitude[i].ToDouble() * 1000000),
                                lon = Convert.ToInt32(arrLonitude[i].ToDouble() * 1000000),
                                road_width = 0
                            });
                        }
                    }
                }
                else if(item.iFenceType==9)
                {
                    MarkerModel fence = FenceHelper.Instance.GetFence(Convert.ToUInt32(item.Id));
                    string latitude = fence.Latitude;
                    string lonitude = fence.Longitude;
                    ConvertToWGS(mapType, fence.Latitude, fence.Longitude, ref latitude, ref lonitude);
                    string[] arrLatitude = latitude.Split(',');
                    string[] arrLonitude = lonitude.Split(',');
                    model.Data.Add(new DeviceFenceData()
                    {
                        fenceType = 4,//线路
                        left_top_point = new List<BB_POINT_S>() {
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32(arrLatitude[0].ToDouble() * 1000000),
                                lon = Convert.ToInt32(arrLonitude[0].ToDouble() * 1000000),
                                road_width = 60
                            }
                        },
                        lat = 0,
                        lon = 0,
                        vertex_arrlen = 0,
                        inflection_arrlen = arrLonitude.Length,
                        radius = 0,
                        alarmType = fence.TabType,
                        Area_prop = new BB_AREA_PROP_S() { Id = item.Id }
                    });
                    if (arrLatitude.Length == arrLonitude.Length && arrLonitude.Length != 0)
                    {
                        for (int i = 0; i < arrLatitude.Length; i++)
                        {
                            model.Data[model.Data.Count - 1].left_top_point.Add(
                            new BB_POINT_S()
                            {
                                lat = Convert.ToInt32((arrLatitude[i].ToDouble() * 1000000).ToString()),
                                lon = Convert.ToInt32(arrLonitude[i].ToDouble() * 1000000),
                                road_width = 60
                            });
                        }

                    }
                }
            }
            // The JSON goes to the DevFence folder under the application base directory, named
            // after the current second; File.Create empties any file of the same name, so two
            // sends in the same second share one file and the later content replaces the earlier.
            string strJson = JsonConvert.SerializeObject(model);
            string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevFence");
            if (!Directory.Exists(FilePath))
            {
                Directory.CreateDirectory(FilePath);
            }
            string szTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            string strFilePath = Path.Combine(FilePath, szTime + ".json");
            File.Create(strFilePath).Close();
            StreamWriter sw = new StreamWriter(strFilePath, true, Encoding.ASCII);
            sw.WriteLine(strJson);
            sw.Close();
            GPSFile2SvrMD5Ex_S pFileInfo = new GPSFile2SvrMD5Ex_S();
            // The file name is 19 ASCII characters (14 for the timestamp and 5 for ".json"), so it
            // fits the 64-byte field; szParam gets "name,timestamp", 34 bytes out of 116.
            pFileInfo.szFileName = new byte[64];
            string strFileName = Path.GetFileName(strFilePath);
            Array.Copy(Encoding.ASCII.GetBytes(strFileName),
                pFileInfo.szFileName, strFileName.Length);
            // Overwrite sends use GPS_OFL_TYPE_FENCE_JSON_CONF and all other operations use
            // GPS_OFL_TYPE_FENCE_JSON_MODIFY_CONF; FUNMsgCB makes the same choice for the batch
            // task.
            if (type == FenceOptType.OverWrite) //覆盖终端
                pFileInfo.nFileType = ConstDef.GPS_OFL_TYPE_FENCE_JSON_CONF;
            else
                pFileInfo.nFileType = ConstDef.GPS_OFL_TYPE_FENCE_JSON_MODIFY_CONF; //其它增删
            pFileInfo.szMd5 = new byte[40];
            pFileInfo.szParam = new byte[116];
            string strParam = $"{strFileName},{szTime}";
            byte[] byParam = System.Text.Encoding.ASCII.GetBytes(strParam);
            Array.Copy(byParam, pFileInfo.szParam, byParam.Length);
            // Only the first device receives the file upload; the others are reached through the
            // batch task.
            selectDevId = devices[0].NodeId;
            OfflineUpgradeUp(strFilePath, pFileInfo, devices[0].NodeId.ToString());
            // Set after the upload has started, and read by FUNDownDataCBPLSet to decide whether
            // rows are removed.
            isSendDelete = type == FenceOptType.Delete;
        }
        /// <summary>
        /// Captures the current map type and operation before sending. A delete skips the selection
        /// dialog and targets only CurrDev; every other operation opens a multi-select device
        /// dialog and sends once the user confirms.
        /// </summary>
        private void OnSendToDev(DevFenceModel fenceModel, int type)
        {
            mapType = AppHelper.Instance.GetMapType();
            CurrFenceOptType = type;
            CommonHelper.IsOnwerMap = false;
            if (type == FenceOptType.Delete)
            {
                List<DeviceNode> devices = new List<DeviceNode>();
                if (CurrDev != null)
                    devices.Add(CurrDev);
                ProcessSendFence(fenceModel, devices, type);
                return;
            }
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                ShowChannels = false,
                SelectChannelsOnly = false,
                IsOnlyShowOnline = false,
                Callback = (List<DeviceNode> devices) =>
                {
                    ProcessSendFence(fenceModel, devices, type);
                }
            });

        }
        #endregion

        /// <summary>
        /// Marks the pending task as a delete so its completion removes lsDelFence rows; cleared
        /// when that removal runs.
        /// </summary>
        private bool isSendDelete = false;
        private int mapType;
        #region 地图类型转换为wgs84
        /// <summary>
        /// 地图类型转换为wgs84
        /// </summary>
        private void ConvertToWGS(int mapType, string latitude, string longitude, ref string newLatitude, ref string newLongitude)
        {
            if (String.IsNullOrEmpty(latitude) || String.IsNullOrEmpty(longitude)) return;
            var lats = latitude.Split(',');
            var lons = longitude.Split(',');
            // Pairs are matched by position up to the shorter list, and a pair with an empty part
            // is skipped, so the output can have fewer points than the input.
            int len = Math.Min(lats.Length, lons.Length);
            StringBuilder latNew = new StringBuilder();
            StringBuilder lonNew = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                if (!String.IsNullOrEmpty(lats[i]) && !String.IsNullOrEmpty(lons[i]))
                {
                    double lt = lats[i].ToDouble();
                    double ln = lons[i].ToDouble();
                    double ltNew = lt;
                    double lnNew = ln;
                    // ConverBackGps takes longitude before latitude, so the arguments here are in
                    // that order.
                    PositionToAddressHelper.ConverBackGps(mapType, ln, lt, ref lnNew, ref ltNew);
                    // Six decimals with the comma replaced by a dot keeps the decimal separator
                    // from colliding with the commas that separate points under cultures that use
                    // a decimal comma.
                    string strltNew = string.Format("{0:f6}", ltNew).ReplaceCommaToDot();
                    string strlnNew = string.Format("{0:f6}", lnNew).ReplaceCommaToDot();
                    latNew.Append(strltNew + ",");
                    lonNew.Append(strlnNew + ",");
                }
            }
            // Trimming removes the trailing separator: converting "22.5,22.6" with "114.0,114.1"
            // gives two values of the form d.dddddd joined by one comma.
            newLatitude = latNew.ToString().Trim(',');
            newLongitude = lonNew.ToString().Trim(',');
        }
        #endregion
        /// <summary>
        /// Starts the native upload in a fixed sequence: open the handle, bind the device id,
        /// attach the file and its info struct, register the message callback, then start. Progress
        /// and completion come back through FUNMsgCB.
        /// </summary>
        public void OfflineUpgradeUp(string wszSrcFile, GPSFile2SvrMD5Ex_S pFileInfo, string devId)
        {
            percent = -1;
            IntPtr ptrFileInfo = CommonHelper.GetStructPtr(pFileInfo);
            NETCLIENT_ULOpenFile2SvrMD5Ex(ref upHandle);
            NETCLIENT_ULOpenDevParamFileSetDevIDNO(upHandle, devId);
            NETCLIENT_ULSetFileInfoMD5ExW(upHandle, wszSrcFile, ptrFileInfo);
            // The callback delegate is created once and kept in a field, so every upload registers
            // the same instance and it stays reachable while native code holds it.
            if (fUNMsgCB == null)
                fUNMsgCB = new FUNMsgCB(this.FUNMsgCB);
            NETCLIENT_ULSetUploadMsgCB(upHandle, this.GetHandle(), fUNMsgCB);
            NETCLIENT_ULStartUpload(upHandle);
        }
        int upHandle = 0;
        private FUNMsgCB fUNMsgCB;
        /// <summary>
        /// Native upload messages. Nothing is done once upHandle is 0, and a progress value equal
        /// to percent is dropped. On finish with a non-zero file id, it starts a batch task for
        /// every id in lsSelectDev and then stops and closes the upload on the UI thread. On
        /// failure it shows the error text for nParam.
        /// </summary>
        public void FUNMsgCB(int nMsg, int nParam, IntPtr pUsr)
        {
            if (upHandle == 0) return;
            if (nMsg == (int)NETCLIENT_ONLINEUPGRADE_MSG.NOT_ONLINEUPGRADE_MSG_PROGRESS && percent == nParam) return;
            if (nMsg == (int)NETCLIENT_ONLINEUPGRADE_MSG.NOT_ONLINEUPGRADE_MSG_FINISH)
            {
                //上传文件完成 nParam表示FileID
                int nFileID = 0;
                NETCLIENT_ULGetDestFileID(upHandle, ref nFileID);
                if (nFileID != 0)
                {
                    if (lsSelectDev.Count == 0) return;
                    List<GPSDeviceIDNO_S> lsGpsDev = new List<GPSDeviceIDNO_S>();
                    foreach (string item in lsSelectDev)
                    {
                        // Each device id is copied as ASCII into a 32-byte buffer, which the batch
                        // API takes in a GPSDeviceIDNO_S.
                        byte[] byDevIdno = new byte[32];
                        byte[] byItem = Encoding.ASCII.GetBytes(item);
                        Array.Copy(byItem, byDevIdno, byItem.Length);
                        lsGpsDev.Add(new GPSDeviceIDNO_S()
                        {
                            szDevIDNO = byDevIdno
                        });
                    }
                    if (CurrFenceOptType == FenceOptType.OverWrite)
                        BatchSetTask(lsGpsDev.ToArray(), (uint)lsSelectDev.Count(), nFileID, ConstDef.GPS_OFL_TYPE_FENCE_JSON_CONF);
                    else
                        BatchSetTask(lsGpsDev.ToArray(), (uint)lsSelectDev.Count(), nFileID, ConstDef.GPS_OFL_TYPE_FENCE_JSON_MODIFY_CONF);



                    // The handle is zeroed only after stop and close, so later messages for this
                    // upload return at the first check.
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        NETCLIENT_ULStopUpload(upHandle);
                        NETCLIENT_ULCloseUpload(upHandle);
                        upHandle = 0;
                    });
                }
            }
            else if (nMsg == (int)NETCLIENT_ONLINEUPGRADE_MSG.NOT_ONLINEUPGRADE_MSG_FAIL)
            {
                //上传文件失败 nParam表示失败的额错误代码
                ShowTip(ErrorHelper.GetErrorString(nParam));
            }
        }
        /// <summary>
        /// Receives the handle of the latest batch task; FUNDownDataCBPLSet releases it and resets
        /// it to 0 on success.
        /// </summary>
        private int handleSet = 0;
        /// <summary>
        /// Starts an offline task that sends the uploaded file to every listed device. A new
        /// callback delegate is made per call and kept in the static list so native code can still
        /// reach it, and the task handle lands in handleSet.
        /// </summary>
        public void BatchSetTask(GPSDeviceIDNO_S[] pDevice, uint nDevCount, int nFileID, int nFileType)
        {
            if (lsfUNMsgCBPLSet == null)
            {
                lsfUNMsgCBPLSet = new List<FUNDownDataCB>();
            }
            FUNDownDataCB fUNMsgCB = new FUNDownDataCB(this.FUNDownDataCBPLSet);
            lsfUNMsgCBPLSet.Add(fUNMsgCB);
            NETCLIENT_MCSetMulDevOflTask(pDevice, nDevCount, nFileID, nFileType, this.GetHandle(), fUNMsgCB,
                ref handleSet);
        }
        /// <summary>
        /// Static, so it is shared by every instance of this view model and grows by one delegate
        /// per batch task.
        /// </summary>
        static List<FUNDownDataCB> lsfUNMsgCBPLSet;
        /// <summary>
        /// Only nType 1 (success) is handled: it shows the finish tip and then, on the UI thread,
        /// removes deleted rows, hides the busy state and releases the task handle. Any other nType
        /// is ignored.
        /// </summary>
        public void FUNDownDataCBPLSet(int nType, IntPtr pData, IntPtr pUsr)
        {
            if (nType == 1) //成功完成
            {
                ShowTip(ResourceHelper.FindKey("DevFence_SendFinish"));
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    // Removal happens once per delete: the flag is cleared first, and rows no
                    // longer in DevFenceData are skipped.
                    if (this.isSendDelete&&lsDelFence.Count>0)
                    {
                        this.isSendDelete = false;
                        foreach(var item in lsDelFence)
                        {
                            if (this.DevFenceData.Contains(item))
                                this.DevFenceData.Remove(item);
                        }
                    }
                    HideBusyLoading();
                    if (handleSet != 0)
                    {
                        NETCLIENT_CMDReleaseHandle(handleSet);
                        handleSet = 0;
                    }
                });
            }
        }
        /// <summary>
        /// Opens the device picker; type 1 forbids multiple selection because the terminal-list
        /// query reads only CurrDev. The callback replaces selectDevs, joins the picked names with
        /// commas into DevName, and takes the first pick as CurrDev.
        /// </summary>
        private void OnSelectDev()
        {
            CommonHelper.IsOnwerMap = false;
            //弹框选择车辆
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = SelectType == 1 ? false : true,
                ShowChannels = false,
                SelectBothDeviceAndChannel = false,
                DefSelectDev = VehicleTreeVm.DefSelectDev,
                Callback = (List<DeviceNode> p) =>
                {
                    this.selectDevs.Clear();
                    DevName = string.Empty;
                    this.selectDevs = p;
                    List<string> lsDevName = new List<string>();
                    foreach (DeviceNode item in p)
                    {
                        lsDevName.Add(item.NodeName);
                    }
                    DevName = string.Join(",", lsDevName);

                    this.CurrDev = p[0];
                }
            });
        }

        private void OnSelectNode(DeviceNode node)
        {
            if (node == null) return;
        }

        /// <summary>
        /// Runs the query chosen by SelectType. Fence ids and device ids are gathered first, and
        /// the busy overlay is shown, which starts the timeout timer. Every early return must hide
        /// the busy state, because no callback will follow.
        /// </summary>
        private void OnQuery()
        {
            this.lsFenceIds.Clear();
            List<GPSDeviceIDNO_S> list = new List<GPSDeviceIDNO_S>();
            foreach (KeyValueModelSupportCheck item in FenceData)
            {
                if (item.IsChecked)
                {
                    lsFenceIds.Add(((KeyValueModel)item).Value.ToInt());
                }
            }
            foreach (DeviceNode item in this.selectDevs)
            {
                list.Add(item.NodeId.ToUtf8DevId());
            }
            this.CurrQueryType = SelectType;
            ShowBusyLoading(ResourceHelper.FindKey("DevFence_Querying"));
            int type = SelectType;
            switch (type)
            {
                // Any open relation query is closed first, since only one query of either kind is
                // kept open.
                case 0: //当前围栏操作记录
                    if (lpHand != 0)
                    {
                        NETCLIENT_StopDevFenceRelation(lpHand);
                        NETCLIENT_CloseDevFenceRelation(lpHand);
                        lpHand = 0;
                    }
                    ShowOperator = true;
                    DevOperatorData.Clear();
                    if (FenceData.FirstOrDefault(x => x.IsChecked) == null)
                    {
                        ShowTip(ResourceHelper.FindKey("DevFence_SelectFence"));
                        HideBusyLoading();
                        return;
                    }
                    // The "all fences" item is always first in FenceData, so if it is checked,
                    // even together with other fences, the query runs as type 0 without a fence
                    // filter or a device requirement; otherwise it runs as type 3 and needs both
                    // checked fences and at least one device.
                    if (FenceData.FirstOrDefault(x => x.IsChecked).Value == "0")
                        type = 0;
                    else
                    {

                        if (lsFenceIds == null || lsFenceIds.Count() == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("DevFence_SelectFence"));
                            HideBusyLoading(); return;
                        }
                        if (list.Count() == 0)
                        {
                            ShowTip(ResourceHelper.FindKey("DriverIdentity_PleaseSelectEquipment"));
                            HideBusyLoading(); return;
                        }
                        type = 3;
                    }

                    // A previous history query is stopped and closed before a new one is opened,
                    // so lpHistoryHand refers to at most one live query.
                    if (lpHistoryHand != 0)
                    {
                        NETCLIENT_StopDevFenceRelationHistory(lpHistoryHand);
                        NETCLIENT_CloseDevFenceRelationHistory(lpHistoryHand);
                        lpHistoryHand = 0;
                    }

                    NETCLIENT_OpenDevFenceRelationHistory(ref lpHistoryHand);
                    IntPtr timeStart = SYSTEMTIME.GetInstance(DtTimeStart);
                    IntPtr timeEnd = SYSTEMTIME.GetInstance(DtTimeEnd);
                    // The device list is always set, while fence ids are set only for type 3; the
                    // type and time range come last, before the callback is registered and the
                    // query starts.
                    NETCLIENT_SetDevCountsRelationHistoryQueryInfo(lpHistoryHand, list.ToArray(), (uint)list.Count);
                    if (type != 0)
                    {
                        NETCLIENT_SetFenceIDsRelationHistoryQueryInfo(lpHistoryHand, lsFenceIds.ToArray(), (uint)lsFenceIds.Count);
                    }
                    NETCLIENT_SetDevFenceRelationHistoryQueryInfo(lpHistoryHand, type, timeStart, timeEnd);
                    FUNUserTransparentCB fUNMsgCB = new FUNUserTransparentCB(GetDataHostory);
                    lsFUN.Add(fUNMsgCB);
                    NETCLIENT_RegDevFenceRelationHistoryCB(lpHistoryHand, this.GetHandle(), fUNMsgCB);
                    NETCLIENT_StartDevFenceRelationHistory(lpHistoryHand);
                    break;
                // The terminal list is read from CurrDev alone; the busy state is cleared by
                // OnGetPar or, if no reply comes, by the timer.
                case 1://终端围栏列表
                    if (CurrDev == null)
                    {
                        ShowTip(ResourceHelper.FindKey("DriverIdentity_PleaseSelectEquipment"));
                        HideBusyLoading(); return;
                    }
                    SeachDevFence(CurrDev.NodeId);

                    break;
                // The system list is filled synchronously from FenceHelper, leaving out point
                // fences, so the busy state is hidden at once.
                case 2://系统围栏列表
                    DevFenceData.Clear();
                    FenceHelper.Instance.GetFenceList().ForEach(x =>
                    {
                        if (x.MarkerType != 1)
                            DevFenceData.Add(new DevFenceModel()
                            {
                                FenceName = x.MarkerName,
                                Id = x.MarkerId,
                                FenceType = GetFenceType(x.MarkerType),
                                iFenceType=x.MarkerType,
                                AlarmDes= MapOBNETRA_AlarmTypeAreaDes.GetDes(x.TabType)
                            });
                    });
                    HideBusyLoading();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles a relation-query callback: nType 1 carries JSON records that rebuild
        /// DevOperatorData on the UI thread, and nType 2 is a failure. Afterwards the relation
        /// handle is stopped and closed on the UI thread. An empty nType 1 buffer returns before
        /// that cleanup.
        /// </summary>
        private void GetData(int nType, string pDataBuf, int nDataLen, IntPtr pUsr)
        {
            if (nType == 1)
            {
                if (String.IsNullOrEmpty(pDataBuf)) return;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    DevOperatorData.Clear();
                    OperatorRecoedModel model = (OperatorRecoedModel)JsonHelper.DeserializeJsonToObject(pDataBuf, typeof(OperatorRecoedModel));
                    if (model != null && model.Datas != null && model.Datas.Count > 0)
                    {
                        foreach (var item in model.Datas)
                        {
                            // Rows whose fence is unknown to FenceHelper are skipped; an unknown
                            // device leaves DevPlateNo null but still adds the row.
                            var fenceName = FenceHelper.Instance.GetFence(item.FenceId.ToUint())?.MarkerName;
                            var deviceNo = DeviceManager.Instance.GetDevice(item.DevIDNO)?.DevName;
                            var fence= FenceHelper.Instance.GetFence(item.FenceId.ToUint());
                            if (fence != null)
                            {
                                DevOperatorData.Add(new OperatorInfo()
                                {
                                    DevIDNO = item.DevIDNO,
                                    DevPlateNo = deviceNo,
                                    FenceName = fenceName,
                                    FenceType = GetFenceType(fence.MarkerType),
                                    ID = item.ID.ToString(),
                                    FenceId = item.FenceId,
                                    UpdateTime = item.UpdateTime,
                                    UserId = item.UserId,
                                    UserName = item.UserName,
                                    OperatorType =GetOperator(item.Operation)
                                });
                            }                         
                        }
                        ShowOperatorData = true;

                        HideBusyLoading();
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
                    NETCLIENT_StopDevFenceRelation(lpHand);
                    NETCLIENT_CloseDevFenceRelation(lpHand);
                    lpHand = 0;
                }
            });
        }

        //操作类型 0为增加，1 为修改 2为删除
        public string GetOperator(int type)
        {
            if (type == FenceOptType.Add)
                return ResourceHelper.FindKey("Ftp_AddNew");
            else if (type == FenceOptType.Edit)
                return ResourceHelper.FindKey("DriverIdentity_Edit");
            else if (type==FenceOptType.Delete)
                return ResourceHelper.FindKey("Delete");
            return string.Empty;
        }
        /// <summary>
        /// Maps marker types to localized names: 1 point, 2 rectangle, 3 polygon, 4 and 9 line, 10
        /// circle; any other code yields an empty string.
        /// </summary>
        private string GetFenceType(int type)
        {
            switch (type)
            {
                case 1:
                    return ResourceHelper.FindKey("DevFence_Point");
                case 2:
                    return ResourceHelper.FindKey("DevFence_Rectangle");
                case 3:
                    return ResourceHelper.FindKey("DevFence_Polygon");
                case 4:
                case 9:
                    return ResourceHelper.FindKey("DevFence_Line");
                case 10:
                    return ResourceHelper.FindKey("DevFence_circular");
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// The history counterpart of GetData: it fills DevOperatorData from the history JSON and
        /// then closes lpHistoryHand on the UI thread. It uses ModifyTime for the time, and it
        /// shows the creator for add records (Operation 0) and the modifier for all others.
        /// </summary>
        private void GetDataHostory(int nType, string pDataBuf, int nDataLen, IntPtr pUsr)
        {
            if (nType == 1)
            {
                if (String.IsNullOrEmpty(pDataBuf)) return;
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    DevOperatorData.Clear();
                    OperatorRecoedModel model = (OperatorRecoedModel)JsonHelper.DeserializeJsonToObject(pDataBuf, typeof(OperatorRecoedModel));
                    if (model != null && model.Datas != null && model.Datas.Count > 0)
                    {
                        foreach (var item in model.Datas)
                        {
                            var fenceName = FenceHelper.Instance.GetFence(item.FenceId.ToUint())?.MarkerName;
                            var deviceNo = DeviceManager.Instance.GetDevice(item.DevIDNO)?.DevName;
                            var fence = FenceHelper.Instance.GetFence(item.FenceId.ToUint());
                            if (fence != null)
                            {
                                DevOperatorData.Add(new OperatorInfo()
                                {
                                    DevIDNO = item.DevIDNO,
                                    DevPlateNo = deviceNo,
                                    FenceName = fenceName,
                                    FenceType = GetFenceType(fence.MarkerType),
                                    ID = item.ID.ToString(),
                                    FenceId = item.FenceId,
                                    UpdateTime = item.ModifyTime,
                                    UserId = item.UserId,
                                    UserName = item.Operation==0?item.UserName:item.ModifyUserName,
                                    OperatorType = GetOperator(item.Operation)
                                });
                            }
                        }
                        ShowOperatorData = true;

                        HideBusyLoading();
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
                if (lpHistoryHand != 0)
                {
                    NETCLIENT_StopDevFenceRelationHistory(lpHistoryHand);
                    NETCLIENT_CloseDevFenceRelationHistory(lpHistoryHand);
                    lpHistoryHand = 0;
                }
            });


        }
        /// <summary>
        /// 获取选中的车辆ID
        /// </summary>
        /// <returns></returns>
        private string GetSelectDevNo()
        {
            if (this.VehicleTreeVm.SelectedNodes == null || this.VehicleTreeVm.SelectedNodes.Count == 0)
                return string.Empty;
            List<string> devNo = new List<string>();
            foreach (var item in this.VehicleTreeVm.SelectedNodes)
            {
                if (DeviceManager.Instance.GetDevice(item.NodeId).IOnline == 1)
                {
                    devNo.Add(item.NodeId);
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Join(",", devNo);
        }
        /// <summary>
        /// Shows the busy overlay with the given text, or the generic searching text when it is
        /// empty, and enables the timeout timer on the UI thread.
        /// </summary>
        private void ShowBusyLoading(string msg = "")
        {
            if (string.IsNullOrEmpty(msg))
                msg = ResourceHelper.FindKey("BusySearching");
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                timer.Enabled = true;
                IsBusy = true;
                LoadingText = msg;
            });
        }
        /// <summary>
        /// Zero means no open relation query; it is checked and reset before each type-0 query and
        /// after each GetData callback.
        /// </summary>
        private int lpHand = 0;
        private int lpHistoryHand = 0;
        int CurrQueryType = 0;
        /// <summary>
        /// Clears the busy state and disables the timeout timer on the UI thread, since it is
        /// called from native and timer callbacks; disabling the timer keeps a late timeout tip
        /// from following a result.
        /// </summary>
        private void HideBusyLoading()
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                timer.Enabled = false;
            });
        }
    }
}
