/*
 * Backs a dialog that lists stored area lines, shows which devices each line is bound to, and lets
 * the user draw, send, unbind or delete them. Every server call goes through the WebSocket service
 * with a success callback that parses a JSON reply and a failure callback. Each path switches
 * IsBusy and BusyLoadingTip through DispatcherHelper, so the bound collections and flags are
 * changed on the UI thread. OnLoaded fills Areas, and clicking a row loads that area's bound
 * devices into BindDevices and publishes its converted points for the map. Deleting an area
 * removes it on the server, then reloads its bindings and sends a route delete to those devices.
 * Tips and popups are published through the event aggregator rather than shown directly.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Modules.TrackSideBar.Events;
using NewClientWpf.Modules.TrackSideBar.Model;
using NewClientWpf.Modules.TrackSideBar.View;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using Prism.Mef.Modularity;
using Prism.Modularity;
using Prism.Regions;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NewClientWpf.Modules.TrackSideBar.ViewModel
{
    public class AreaManageViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// Sends every request in this view model; each call takes a success callback that receives
        /// the raw reply string and a failure callback with no arguments.
        /// </summary>
        private IJt808NetService _webNetService;
        readonly IEventAggregator _eventAggregator;
        private string _areaName;
        
        /// <summary>
        /// Services come from the service locator, not from constructor injection. The collections
        /// and the initial busy text are set before the commands are built, because the command
        /// handlers use them.
        /// </summary>
        public AreaManageViewModel()
        {
            _webNetService = ServiceLocator.Current.GetInstance<IJt808NetService>();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            
            Areas = new ObservableCollection<AreaViewModel>();
            BindDevices = new ObservableCollection<BindDeviceRecord>();
            BusyLoadingTip = ResourceHelper.FindKey("BusySearching");
            InitCommand();
        }

        public ObservableCollection<AreaViewModel> Areas { get; private set; }
        public ObservableCollection<BindDeviceRecord> BindDevices { get; private set; }
        public ICommand SearchCommand { get; private set; }
        public ICommand DeleteAreaCommand { get; private set; }
        public ICommand UnbindCommand { get; private set; }
        public ICommand SendToDeviceCommand { get; private set; }
        public ICommand PreviewMouseLeftButtonDownCommand { get; private set; }
        public string AreaName { get { return _areaName; } set { Set(() => AreaName, ref _areaName, value); } }
        bool _loadingMap;
        public bool LoadingMap { get { return this._loadingMap; } set { this.Set(() => this.LoadingMap, ref this._loadingMap, value); } }
        string _busyLoadingTip;
        public string BusyLoadingTip
        {
            get { return this._busyLoadingTip; }
            set { this.Set(() => this.BusyLoadingTip, ref this._busyLoadingTip, value); }
        }

        /// <summary>
        /// The generic commands receive the bound command parameter: an area row, a bound-device
        /// record, or the mouse event args for row clicks.
        /// </summary>
        void InitCommand()
        {
            this.SearchCommand = new DelegateCommand(OnSearch);
            this.DeleteAreaCommand = new DelegateCommand<AreaViewModel>(OnDeleteArea);
            this.UnbindCommand = new DelegateCommand<BindDeviceRecord>(OnUnbind);
            this.SendToDeviceCommand = new DelegateCommand<AreaViewModel>(OnSendToDevice);
            this.PreviewMouseLeftButtonDownCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseLeftButtonDown);
        }

        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel() { Message = message });
        }

        /// <summary>
        /// Every busy change goes through DispatcherHelper because callers include the WebSocket
        /// callbacks as well as UI handlers.
        /// </summary>
        private void ShowBusyLoading(bool show)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                this.IsBusy = show;
            });
        }

        /// <summary>
        /// Clears BindDevices and shows the searching text before querying the devices bound to one
        /// area index, so a slow reply never leaves the previous area's devices on screen.
        /// afterAction runs only when the reply status is 0 and a records array is present; on a
        /// failed call the list simply stays empty.
        /// </summary>
        void LoadBindDeviceById(uint indexId, Action<List<BindDeviceRecord>> afterAction = null)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => { BindDevices.Clear(); });
            DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("BusySearching"); });
            ShowBusyLoading(true);
            // The Crc32 field is computed from a new GUID, so its value differs on every call.
            var requestModel = new QueryAreaLineFromDevRequest()
            {
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString()),
                IndexIds = indexId.ToString(),
            };
            _webNetService.WebSocketRequest(requestModel, (str) =>
            {
                CommonHelper.LogDebug(str);
                ShowBusyLoading(false);
                var json = JsonConvert.DeserializeObject<JObject>(str);
                if (json.GetToken<int>("$.status") == 0)
                {
                    var records = json.GetToken<JArray>("$.data.records");
                    if (records != null)
                    {
                        var lst = new List<BindDeviceRecord>();
                        foreach (var r in records)
                        {
                            var recordModel = new BindDeviceRecord()
                            {
                                DevId = r.GetToken<string>("$.devIdno"),
                                IndexId = r.GetToken<uint>("$.indexId"),
                            };
                            // Records whose device is unknown to DeviceManager are dropped from
                            // both the display and the list given to afterAction. For example,
                            // with three records and one unknown device, two are shown and passed
                            // on.
                            var deviceModel = DeviceManager.Instance.GetDevice(recordModel.DevId);
                            if (deviceModel != null)
                            {
                                recordModel.DevName = deviceModel?.DevName;
                                lst.Add(recordModel);
                                DispatcherHelper.CheckBeginInvokeOnUI(() => { BindDevices.Add(recordModel); });
                            }
                        }
                        // The full filtered list is handed over here, while the UI additions above
                        // are only queued. A caller can therefore act on the devices before
                        // BindDevices shows them all.
                        afterAction?.Invoke(lst);
                    }
                }
            }, () =>
            {
                ShowBusyLoading(false);
            });
        }

        /// <summary>
        /// Deletes the area on the server first. Only after a status of 0 does it remove the row
        /// and then clear a route from the devices still bound to that index.
        /// </summary>
        void DoDeleteArea(AreaViewModel area)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("TrackLineBusyExecCommand"); });
            ShowBusyLoading(true);
            var requestModel = new DeleteAreaRequest()
            {
                IndexIds = area.Id.ToString(),
                Crc32 = Crc32Helper.Instance.GetCRC32Str(Guid.NewGuid().ToString())
            };
            _webNetService.WebSocketRequest(requestModel, (str) =>
            {
                // Puts back the default searching text that later loads expect, on both the
                // success and the failure path.
                DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("BusySearching"); });
                ShowBusyLoading(false);
                CommonHelper.LogDebug(str);
                var json = JsonConvert.DeserializeObject<JObject>(str);
                if(json.GetToken<int>("$.status") == 0)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { Areas.Remove(area); BindDevices.Clear(); });

                    // The bindings are queried after the server delete, and the returned devices
                    // receive a route delete carrying both the index id and the area id. If none
                    // are returned, DoDeleteAreaOnDevices returns without showing any tip.
                    LoadBindDeviceById(area.Id, (devices) =>
                    {
                        DoDeleteAreaOnDevices(devices, area.Id, area.AreaId);
                    });
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("Ftp_DeleteFail"));
                }
            }, () => {
                DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("BusySearching"); });
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("Ftp_DeleteFail"));
            });
        }

        /// <summary>
        /// Sends one delRoute command for the given devices and reports the outcome both as a tip
        /// and through afterAction. Callers treat 0 as success and anything else as failure.
        /// </summary>
        void DoDeleteAreaOnDevices(List<BindDeviceRecord> devices, uint indexId, int areaId, Action<int> afterAction = null)
        {
            // An empty device list sends nothing and never calls afterAction.
            if (devices.Count == 0)
                return;
            var delRequest = new DeleteTrackLineRequestModel()
            {
                Cmd = "delRoute",
                DevIds = string.Join(",", devices.Select(d => d.DevId).Distinct()),
                RouteIds = areaId.ToString(),
                IndexIds = indexId.ToString(),
                OperateType = 4
            };
            _webNetService.WebSocketRequest(delRequest, (str) =>
            {
                CommonHelper.LogDebug(str);
                var json = JsonConvert.DeserializeObject<JObject>(str);
                int status = json.GetToken<int>("$.status");
                // afterAction is called before the tip, with the raw status. Status -2 adds the
                // extra resource text to the failure message.
                afterAction?.Invoke(status);
                if (status == 0)
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                else if (status == -2)
                    ShowTip(ResourceHelper.FindKey("OperateFail") + ":" + ResourceHelper.FindKey("10023"));
                else
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
            }, () =>
            {
                // A failed request is reported to afterAction as 1, so callers such as OnUnbind
                // still clear their busy state and keep the record.
                afterAction?.Invoke(1);
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            });
        }

        /// <summary>
        /// Builds a set-route command from the area's stored JSON data block and sends it to the
        /// chosen devices. An area with no data block sends nothing and never shows the busy state.
        /// </summary>
        void DoSendTrackLineToDevices(string devIds, AreaViewModel area)
        {
            if (string.IsNullOrEmpty(area.DataBlocks))
                return;

            var dataObj = JsonConvert.DeserializeObject<JObject>(area.DataBlocks);

            DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("TrackLineBusyExecCommand"); });
            ShowBusyLoading(true);

            int prop = 0;
            // These defaults are today from 00:00:00 to 23:59:59, one day minus one second. They
            // are replaced below by the times read from the data block.
            DateTime startTime = DateTime.Now.Date;
            DateTime endTime = startTime.AddDays(1).AddSeconds(-1);

            prop = dataObj.GetToken<int>("$.property");
            startTime = dataObj.GetToken<DateTime>("$.startTime");
            endTime = dataObj.GetToken<DateTime>("$.endTime");
            var inflectionPoint = dataObj.GetToken<List<InflectionPoint>>("$.inflectionPoints");

            // RouteId carries the server's area id and IndexId carries the list index id, the same
            // two values that the delete path sends as RouteIds and IndexIds.
            var requestModel = new TrackLineSetRequestModel()
            {
                Cmd = "jT2019SetRoute",
                DevIds = devIds,
                RouteId = area.AreaId,
                IndexId = area.Id,
                Name = area.AreaName,
                StartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss"),
                EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss"),
                InflectionPoints = inflectionPoint,
                Properties = new LinePropertiesModel()
                {
                    UseTimeSpan = prop.Bit(0) ? 1 : 0,
                    UseSpeedLimit = prop.Bit(1) ? 1 : 0,
                    WarnToDriverWhenEntering = prop.Bit(2) ? 1 : 0,
                    WarnToDriverWhenLeaving = prop.Bit(4) ? 1 : 0,
                    NotifyToPlatformWhenEntering = prop.Bit(3) ? 1 : 0,
                    NotifyToPlatformWhenLeaving = prop.Bit(5) ? 1 : 0,
                },
            };
            // The reply is read as a typed result, not a JObject. A null result or a nonzero
            // ErrorCode counts as failure.
            _webNetService.WebSocketRequest<LineSetRequestModel>(requestModel, jsonData =>
            {
                CommonHelper.LogDebug(jsonData);
                ShowBusyLoading(false);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("BusySearching"); });
                var jsonResult = JsonHelper.DeserializeJsonToObject<SetAreaLineResultModel>(jsonData);
                if (jsonResult != null && jsonResult.ErrorCode == 0)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        // On success, the area's bound devices are reloaded so the list reflects
                        // the devices just configured.
                        LoadBindDeviceById(area.Id);
                    });
                    ShowTip(ResourceHelper.FindKey("OperateSuccess"));
                }
                else
                {
                    ShowTip(ResourceHelper.FindKey("OperateFail"));
                }
            }, () =>
            {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("OperateFail"));
            });
        }

        /// <summary>
        /// Walks up the visual tree from the clicked element to its DataGridRow, so clicks on any
        /// cell content select that row. Clicks outside any row are ignored.
        /// </summary>
        void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            var row = VisualElementHelper.VisualUpwardSearch<DataGridRow>(e.OriginalSource as DependencyObject) as DataGridRow;
            if (row == null)
                return;
            row.IsSelected = true;
            row.Focus();

            var area = row.DataContext as AreaViewModel;

            if (area != null)
            {
                // Bound devices are loaded even when the area has no data block to draw.
                LoadBindDeviceById(area.Id);
                if (string.IsNullOrEmpty(area.DataBlocks))
                    return;
                var json = JsonConvert.DeserializeObject<JObject>(area.DataBlocks);
                if (json == null)
                    return;
                var inflectionPoints = json.GetToken<List<InflectionPoint>>("$.inflectionPoints");
                if (inflectionPoints != null && inflectionPoints.Any())
                {
                    var inflectionPointsDtl = inflectionPoints.Select(point =>
                    {
                        var latitude = point.Latitude;
                        var longitude = point.Longitude;
                        // Each stored point is converted into the coordinate system of the current
                        // map type before drawing. The converted longitude and latitude come back
                        // through the ref arguments.
                        PositionToAddressHelper.ConvertGps(AppHelper.Instance.GetMapType(), longitude, latitude, ref longitude, ref latitude);
                        return new InflectionPoint()
                        {
                            Latitude = latitude,
                            Longitude = longitude
                        };
                    }).ToList();

                    // Subscribers to DrawTrackLineEvent receive a new list of converted points;
                    // the stored data block is left unchanged.
                    _eventAggregator.GetEvent<DrawTrackLineEvent>().Publish(inflectionPointsDtl);
                }
            }
        }

        /// <summary>
        /// Opens the device picker in multi-select mode, showing online devices of type filter 1
        /// only. The callback joins the distinct node ids of the chosen devices with commas and
        /// sends the area's route to them.
        /// </summary>
        void OnSendToDevice(AreaViewModel area)
        {
            _eventAggregator.GetEvent<ShowSelectDeviceEvent>().Publish(new ShowSelectDeviceEventParam()
            {
                IsSupportCheck = true,
                IsOnlyShowOnline = true,
                FilterDevType = 1,
                Callback = (devices) =>
                {
                    DoSendTrackLineToDevices(string.Join(",", devices.Select(d => d.NodeId).Distinct()), area);
                }
            });
        }

        /// <summary>
        /// Clears Areas and queries area lines filtered by the current AreaName text. Each returned
        /// entry is added to Areas on the UI thread.
        /// </summary>
        private void OnSearch()
        {
            ShowBusyLoading(true);
            Areas.Clear();
            var requestModel = new QueryAreaLineRequest()
            {
                AreaName = AreaName,
            };
            _webNetService.WebSocketRequest(requestModel, (str) =>
            {
                CommonHelper.LogDebug(str);
                ShowBusyLoading(false);
                var json = JsonConvert.DeserializeObject<JObject>(str);
                if (json.GetToken<int>("$.status") == 0)
                {
                    var jArray = json.GetToken<JArray>("$.areaLines");
                    foreach (var item in jArray)
                    {
                        var area = new AreaViewModel()
                        {
                            Id = item.GetToken<uint>("$.indexId"),
                            AreaId = item.GetToken<int>("$.areaId"),
                            AreaName = item.GetToken<string>("$.areaName"),
                            UserName = item.GetToken<string>("$.userName"),
                            CreateTime = item.GetToken<string>("$.createTime"),
                            DataBlocks = item.GetToken<string>("$.areaDataBlock"),
                            ClientDiy = item.GetToken<string>("$.clientDiy"),
                        };
                        DispatcherHelper.CheckBeginInvokeOnUI(() => { Areas.Add(area); });
                    }
                }
                else
                {
                    // A nonzero status leaves Areas empty, because the list was already cleared
                    // before the request.
                    ShowTip(ResourceHelper.FindKey("SearchFailed"));
                }
            }, () => {
                ShowBusyLoading(false);
                ShowTip(ResourceHelper.FindKey("SearchFailed"));
            });
        }

        /// <summary>
        /// Deletion runs only after the user confirms in a simple popup. Dismissing the popup sends
        /// nothing.
        /// </summary>
        void OnDeleteArea(AreaViewModel area)
        {
            if (area == null)
            {
                return;
            }
            _eventAggregator.GetEvent<ShowPopupEvent>().Publish(new PopupWindowModel()
            {
                WindowType = PopupWindowType.SimpleWindow,
                Vm = new SimplePopupDialogViewModel()
                {
                    Title = ResourceHelper.FindKey("MessageTitle"),
                    Message = ResourceHelper.FindKey("TrackLineDelLineTip"),
                    ConfirmCommand = new Microsoft.Xaml.Behaviors.Core.ActionCommand(() =>
                    {
                        DoDeleteArea(area);
                    })
                }
            });
        }

        /// <summary>
        /// The record is matched to its area through IndexId among the areas currently listed. If
        /// no listed area matches, nothing is sent.
        /// </summary>
        void OnUnbind(BindDeviceRecord record)
        {
            var area = Areas.FirstOrDefault(a => a.Id == record.IndexId);
            if (area == null)
                return;

            DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("TrackLineBusyExecCommand"); });
            ShowBusyLoading(true);

            // The busy state is cleared inside the callback, which runs on both the success and
            // the failure path. The record is removed from BindDevices only when the status is 0.
            DoDeleteAreaOnDevices(new List<BindDeviceRecord>() { record }, area.Id, area.AreaId, (rlt) => {
                ShowBusyLoading(false);
                DispatcherHelper.CheckBeginInvokeOnUI(() => { BusyLoadingTip = ResourceHelper.FindKey("BusySearching"); });
                if(rlt == 0)
                    DispatcherHelper.CheckBeginInvokeOnUI(() => { BindDevices.Remove(record); });
            });
        }

        /// <summary>
        /// Sets LoadingMap and runs a search with the current name filter, so the dialog opens with
        /// the area list already loading.
        /// </summary>
        public override void OnLoaded()
        {
            LoadingMap = true;
            OnSearch();
        }
    }
}
