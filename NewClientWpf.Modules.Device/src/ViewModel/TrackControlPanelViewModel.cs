/*
 * Keeps the point, line and area fence lists of the track panel in step with the server and the
 * map. On first load it downloads the stored markers through native callbacks, converts their
 * coordinates for the current base map and files each one into one of three lists.
 * Event-aggregator messages add, edit, show, hide and delete fences.
 * FenceHelper.Instance.FenceDict, _jsonModels and the three lists are keyed by the same marker ids
 * and are updated together. Native callbacks run off the UI thread, so they post list changes to
 * it. Edited fences are saved one at a time, and later saves wait in a queue.
 */
#define TAI_WAN

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Apis;
using NewClientWpf.Data;
using NewClientWpf.DTO;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.Infrastructure.Interfaces;
using NewClientWpf.Model;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Service;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Exported for MEF composition. The importing constructor receives the event aggregator,
    /// network service, user log service and global data; nothing else in the class creates these
    /// dependencies.
    /// </summary>
    [Export]
    public class TrackControlPanelViewModel : ObservableBase
    {
        /// <summary>
        ///     地图回调接口
        /// </summary>
        private static NetApi.FUNDownMapTabCB _downMapCallback;
        /// <summary>
        ///     删除地图标注回调接口
        /// </summary>
        private static NetApi.FUNMCMsgCB_L _deleteMarkerCallback;
        /// <summary>
        ///     消息传递接口
        /// </summary>
        private IEventAggregator _eventAggregator;
        /// <summary>
        ///     网络接口
        /// </summary>
        private INetworkService _networkService;
        /// <summary>
        ///     记录日志接口
        /// </summary>
        private IUserLogService _userLogService;
        /// <summary>
        ///     全局数据类
        /// </summary>
        private AppGlobalData _appGlobalData;
        /// <summary>
        ///     标识模块是否已经加载，如果模块已经成功加载了一次，则后续的加载都不需要重新保存数据，
        ///     只是恢复显示界面即可
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        ///     标识地图tab页下载的handle,
        ///     通过改handle来获取地图tab页中的内容
        /// </summary>
        private int _mapHandle;
        /// <summary>
        ///     标识地图上标注对应的指针
        /// </summary>
        private IntPtr _markerDataPtr = IntPtr.Zero;
        /// <summary>
        ///     标识地图上多边形类型标注中用于表示边界容量坐标的指针
        /// </summary>
        private IntPtr _lngLatDataPtr = IntPtr.Zero;
        /// <summary>
        ///     标识保存地图标注信息的指针
        /// </summary>
        private IntPtr _saveMarkerDataPtr = IntPtr.Zero;
        /// <summary>
        ///     选择的界栏
        /// </summary>
        private MarkerModel _selectedItem;
        /// <summary>
        ///     正在删除的界栏
        /// </summary>
        private MarkerModel _deletingItem;
        /// <summary>
        ///     等待保存的界栏
        /// </summary>
        private readonly Queue<MarkerJsonModel> _pendingSaveModels = new Queue<MarkerJsonModel>();
        /// <summary>
        ///     用于保存地图tab名称的列表
        /// </summary>
        private readonly List<string> _mapTabNames = new List<string>();
        /// <summary>
        ///     用于保存调度的界栏信息
        /// </summary>
        private readonly Dictionary<uint, MarkerJsonModel> _jsonModels = new Dictionary<uint, MarkerJsonModel>();
        /// <summary>
        ///     用于保存跟踪界面的轨迹描点
        /// </summary>
        private MarkerJsonModel _currentMapLineFromTrack;
        /// <summary>
        ///     添加地图标注的回调接口
        /// </summary>
        private static NetApi.FUNDownDataCB _newAddMarkerCb;

        /// <summary>
        ///     构造函数
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="networkService"></param>
        /// <param name="userLogService"></param>
        /// <param name="appGlobalData"></param>
        [ImportingConstructor]
        public TrackControlPanelViewModel(IEventAggregator eventAggregator, INetworkService networkService, IUserLogService userLogService,
            AppGlobalData appGlobalData)
        {
            // Native calls receive these static delegates, and holding them in fields keeps them
            // reachable for as long as native code may call back. Each new instance points them at
            // its own methods, so callbacks go to the most recently built instance.
            _deleteMarkerCallback = DeleteMarkerCallback;
            _newAddMarkerCb = NewAddMarkerCallBack;
           
            // The order matters. InitIoc must run before Subscribe, which uses _eventAggregator.
            // InitLocal creates the three lists that the subscribed handlers and the commands add
            // to.
            InitIoc(eventAggregator, networkService, userLogService, appGlobalData);
            InitLocal();
            InitCommand();
            Subscribe();
            // Sets CustomForTaiwan through SetCustomForTaiwan, which has effect only in builds
            // where TAI_WAN is defined.
            LoadCustom();
        }

        #region Commands

        /// <summary>
        ///     模块加载路由事件命令
        /// </summary>
        public ICommand LoadedCommand { get; private set; }
        /// <summary>
        ///     模块释放路由事件命令
        /// </summary>
        public ICommand UnloadedCommand { get; private set; }
        /// <summary>
        ///     显示界栏命令
        /// </summary>
        public ICommand InsertElectricFenceCommand { get; private set; }
        /// <summary>
        ///     移除界栏命令
        /// </summary>
        public ICommand RemoveElectricFenceCommand { get; private set; }
        /// <summary>
        ///     选择界栏命令
        /// </summary>
        public ICommand SelectElectricFenceCommand { get; private set; }
        /// <summary>
        ///     删除界栏命令
        /// </summary>
        public ICommand DeleteElectricFenceCommand { get; private set; }
        /// <summary>
        ///     鼠标事件右键处理路由事件
        /// </summary>
        public ICommand PreviewMouseRightButtonUpCommand { get; private set; }
        /// <summary>
        ///     鼠标事件鼠标左键处理路由事件
        /// </summary>
        public ICommand PreviewMouseLeftButtonDownCommand { get; private set; }
        /// <summary>
        ///     全选界栏命令
        /// </summary>
        public ICommand SelectAllCommand { get; private set; }
        /// <summary>
        ///     取消全选界栏命令
        /// </summary>
        public ICommand UnselectAllCommand { get; private set; }
        #endregion

        #region Properties

        /// <summary>
        ///     保存点类型界栏的列表
        /// </summary>
        public ObservableCollection<MarkerModel> PointDataSource { get; set; }
        /// <summary>
        ///     保存面类型界栏的列表
        /// </summary>
        public ObservableCollection<MarkerModel> SideDataSource { get; set; }
        /// <summary>
        ///     保存线类型界栏的列表
        /// </summary>
        public ObservableCollection<MarkerModel> LineDataSource { get; set; }

        /// <summary>
        /// 是否正在操作中
        /// </summary>
        private bool _isBusy;
        /// <summary>
        /// 是否正在操作中
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set { Set(() => IsBusy, ref _isBusy, value); }
        }

        /// <summary>
        /// 是否为台湾定制
        /// </summary>
        private bool _customForTaiwan;
        /// <summary>
        /// 是否为台湾定制
        /// </summary>
        public bool CustomForTaiwan
        {
            get { return _customForTaiwan; }
            set { Set(() => CustomForTaiwan, ref _customForTaiwan, value); }
        }

        
        /// <summary>
        /// Because SetCustomForTaiwan carries the Conditional attribute, the call below exists only
        /// when TAI_WAN is defined. The #define at the top of this file provides it, so
        /// CustomForTaiwan ends up true here.
        /// </summary>
        private void LoadCustom()
        {
            SetCustomForTaiwan();
        }

        /// <summary>
        /// 设置是否为台湾定制
        /// </summary>
        [Conditional("TAI_WAN")]
        private void SetCustomForTaiwan()
        {
            CustomForTaiwan = true;
        }

        #endregion

        /// <summary>
        /// Each list holds MarkerModel rows for one kind of fence. The routing rules elsewhere in
        /// this class decide which list a marker type goes to.
        /// </summary>
        private void InitLocal()
        {
            PointDataSource = new ObservableCollection<MarkerModel>();
            SideDataSource = new ObservableCollection<MarkerModel>();
            LineDataSource = new ObservableCollection<MarkerModel>();
        }

        /// <summary>
        ///     初始化ioc找到的依赖对象
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="networkService"></param>
        /// <param name="userLogService"></param>
        /// <param name="appGlobalData"></param>
        private void InitIoc(IEventAggregator eventAggregator, INetworkService networkService, IUserLogService userLogService, AppGlobalData appGlobalData)
        {
            _eventAggregator = eventAggregator;
            _networkService = networkService;
            _userLogService = userLogService;
            _appGlobalData = appGlobalData;
        }

        /// <summary>
        ///     初始化界面操作所需的命令
        /// </summary>
        private void InitCommand()
        {
            // Row-level commands take the clicked MarkerModel. The mouse commands take the routed
            // event arguments so that they can find the DataGridRow under the pointer.
            LoadedCommand = new DelegateCommand(OnLoaded);
            InsertElectricFenceCommand = new DelegateCommand<MarkerModel>(OnInsertElectricFence);
            RemoveElectricFenceCommand = new DelegateCommand<MarkerModel>(OnRemoveElectricFence);
            SelectElectricFenceCommand = new DelegateCommand<MarkerModel>(OnSelectElectricFence);
            DeleteElectricFenceCommand = new DelegateCommand(OnDeleteElectricFence);
            PreviewMouseRightButtonUpCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseRightButtonUp);
            PreviewMouseLeftButtonDownCommand = new DelegateCommand<MouseButtonEventArgs>(OnPreviewMouseLeftButtonDown);
            // The parameter is an int? so that a missing command parameter arrives as null, which
            // both handlers ignore. The value picks the tab: 0 is the point list, 1 the area list
            // and 2 the line list.
            SelectAllCommand = new DelegateCommand<int?>(OnSelectAll);
            UnselectAllCommand = new DelegateCommand<int?>(OnUnselectAll);

        }

        /// <summary>
        ///     全选界栏
        /// </summary>
        /// <param name="tabType"></param>
        private void OnSelectAll(int? tabType)
        {
            // A null tab value does nothing, and so does any value other than 0, 1 or 2. For each
            // row, NotAutoSelect is set on the cached json model before the row is checked; rows
            // with no cached model are still checked. ToList takes a snapshot, so ForEach walks a
            // copy of the collection.
            if (!tabType.HasValue)
            {
                return;
            }
            if (tabType.Value == 0)
            {
                PointDataSource.ToList().ForEach(p =>
                {
                    if (_jsonModels.ContainsKey(p.MarkerId))
                    {
                        _jsonModels[p.MarkerId].NotAutoSelect = true;
                    }
                    p.IsChecked = true;
                });
            }
            else if (tabType.Value == 1)
            {
                SideDataSource.ToList().ForEach(p =>
                {
                    if (_jsonModels.ContainsKey(p.MarkerId))
                    {
                        _jsonModels[p.MarkerId].NotAutoSelect = true;
                    }
                    p.IsChecked = true;
                });
            }
            else if (tabType.Value == 2)
            {
                LineDataSource.ToList().ForEach(p =>
                {
                    if (_jsonModels.ContainsKey(p.MarkerId))
                    {
                        _jsonModels[p.MarkerId].NotAutoSelect = true;
                    }
                    p.IsChecked = true;
                });
            }
        }

        /// <summary>
        ///     取消全选
        /// </summary>
        /// <param name="tabType"></param>
        private void OnUnselectAll(int? tabType)
        {
            // Mirrors OnSelectAll. It clears NotAutoSelect on each cached json model of the chosen
            // tab and unchecks every row. A null tab value, or one other than 0, 1 or 2, is
            // ignored.
            if (!tabType.HasValue)
            {
                return;
            }
            if (tabType.Value == 0)
            {
                PointDataSource.ToList().ForEach(p =>
                {
                    if (_jsonModels.ContainsKey(p.MarkerId))
                    {
                        _jsonModels[p.MarkerId].NotAutoSelect = false;
                    }
                    p.IsChecked = false;
                });
            }
            else if (tabType.Value == 1)
            {
                SideDataSource.ToList().ForEach(p =>
                {
                    if (_jsonModels.ContainsKey(p.MarkerId))
                    {
                        _jsonModels[p.MarkerId].NotAutoSelect = false;
                    }
                    p.IsChecked = false;
                });
            }
            else if (tabType.Value == 2)
            {
                LineDataSource.ToList().ForEach(p =>
                {
                    if (_jsonModels.ContainsKey(p.MarkerId))
                    {
                        _jsonModels[p.MarkerId].NotAutoSelect = false;
                    }
                    p.IsChecked = false;
                });
            }
        }

        /// <summary>
        ///     处理右键点击数据表格的命令，主要处理右键菜单的显示
        /// </summary>
        /// <param name="e"></param>
        private void OnPreviewMouseRightButtonUp(MouseButtonEventArgs e)
        {
            // Without the delete-marker permission, the event is marked handled so that it stops
            // routing. No row is selected, and _selectedItem keeps its previous value.
            if (!UserPrivilegeManager.Instance.HasPermission("6144", "monitor.marker.del"))
            {
                e.Handled = true;
                return;
            }
            //根据事件参数来获取界栏对话框
            DataGridRow row =
                VisualElementHelper.VisualUpwardSearch<DataGridRow>(e.OriginalSource as DependencyObject) as
                    DataGridRow;
            // VisualUpwardSearch walks up the visual tree from the element that was clicked. A
            // click that is not inside a row yields null, and nothing changes.
            if (row == null)
            {
                return;
            }
            // Selecting and focusing the row makes the row under the pointer the grid's current
            // row, even when the click began a right-button action on another row.
            row.IsSelected = true;
            row.Focus();
            //根据界栏对话框中的数据对象来显示右键菜单
            MarkerModel model = row.DataContext as MarkerModel;
            if (model == null)
            {
                return;
            }
            // Records the row as _selectedItem, which the delete command acts on. If the fence is
            // checked, OnSelectElectricFence also publishes its cached json model.
            OnSelectElectricFence(model);
        }

        /// <summary>
        ///     处理在数据表格中点击鼠标左键的命令，主要处理界栏的选中和禁止选择事件
        /// </summary>
        /// <param name="e"></param>
        private void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            //根据事件参数来获取界栏对话框
            DataGridRow row =
                VisualElementHelper.VisualUpwardSearch<DataGridRow>(e.OriginalSource as DependencyObject) as
                    DataGridRow;
            // The same row lookup as the right-button handler, without the permission check. A
            // left click anywhere outside a row changes nothing.
            if (row == null)
            {
                return;
            }
            row.IsSelected = true;
            row.Focus();
            //根据界栏对话框中的数据对象来选中界栏
            MarkerModel model = row.DataContext as MarkerModel;
            if (model == null)
            {
                return;
            }
            // A left click makes this row the target of a later delete, in the same way as a right
            // click.
            OnSelectElectricFence(model);
        }

        /// <summary>
        ///     删除界栏
        /// </summary>
        private void OnDeleteElectricFence()
        {
            // Deleting needs a row chosen earlier through one of the mouse handlers. Without one,
            // the command does nothing.
            if (_selectedItem == null)
            {
                return;
            }
            // The fence is taken off the map before the server answers. It stays in the lists
            // until DeleteMarkerCallback reports success.
            _eventAggregator.GetEvent<RemoveFenceEvent>().Publish(_selectedItem.MarkerId);
            CommonHelper.Info(string.Format("on delete marker: id:{0},name:{1}", _selectedItem.MarkerId, _selectedItem.MarkerName));
            // _deletingItem holds one fence at a time. DeleteMarkerCallback and RemoveMarker read
            // it, so they act on the most recent delete request.
            _deletingItem = _selectedItem;
            int handle = 0;
            // A nonzero return means the request failed at once, and no callback is expected. The
            // tip then combines the failure text with ErrorHelper's message for that code. The
            // returned handle is not kept.
            int ret = _networkService.DelMapMarker(_selectedItem.MarkerId, this.GetHandle(), _deleteMarkerCallback,
                    ref handle);
            if (ret != 0)
            {
                _eventAggregator.GetEvent<ShowTipEvent>()
                        .Publish(
                            new TipWindowViewModel
                            {
                                Message =
                                        ResourceHelper.FindKey("DeleteMarkerFailed") + ":" +
                                        ErrorHelper.GetErrorString(ret)
                            });
            }
        }

        /// <summary>
        ///     订阅相关消息
        /// </summary>
        private void Subscribe()
        {
            #region 订阅增加新标注命令
            // Subscribed on the publisher thread, and the subscriber reference is kept alive, so
            // this handler stays registered for as long as the aggregator exists. The longitude
            // and latitude strings are comma-separated lists with one entry per vertex.
            _eventAggregator.GetEvent<AddMarkerEvent>().Subscribe(jsonModel =>
            {
                string[] jingDuArray = jsonModel.Longitude.Split(',');
                string[] weiDuArray = jsonModel.Latitude.Split(',');
                // More than 22 longitude entries are rejected. The tip asks for confirmation, and
                // StopBlockMapCallbackEvent is published with true before the handler returns
                // without opening the dialog.
                if (jingDuArray.Length > 22)
                {
                    _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel()
                    { Message = ResourceHelper.FindKey("TooManyPointsInPolyon"), ShowConfirm = true });
                    _eventAggregator.GetEvent<StopBlockMapCallbackEvent>().Publish(true);
                    return;
                }
                // The start and end values are the first and last vertices. For example, the
                // longitude "113.1,113.2,113.3" gives JingDuStart 113.1 and JingDuEnd 113.3. The
                // full strings are passed on as JingDu and WeiDu.
                MarkerRectViewModel data = new MarkerRectViewModel
                {
                    JingDuStart = jingDuArray.First().ToDouble(),
                    JingDuEnd = jingDuArray.Last().ToDouble(),
                    WeiDuStart = weiDuArray.First().ToDouble(),
                    WeiDuEnd = weiDuArray.Last().ToDouble(),
                    JingDu = jsonModel.Longitude,
                    WeiDu = jsonModel.Latitude,
                    MarkerColor = jsonModel.MarkerColor,
                    MapHandle = jsonModel.MapHandle,
                    MarkerType = jsonModel.MarkerType,
                    MarkerHandle = jsonModel.MarkerHandle,
                    Radius = jsonModel.Radius,
                    MapType = jsonModel.MapType,
                    ZoomLevel = jsonModel.ZoomLevel,
                    ZoomMapType = jsonModel.ZoomMapType
                };
                // Collects the names of every fence in the line, point and area lists, and hands
                // them to the add dialog together with the drawn shape.
                List<string> tabNames = new List<string>();
                tabNames.AddRange(LineDataSource.Select(l => l.MarkerName));
                tabNames.AddRange(PointDataSource.Select(p => p.MarkerName));
                tabNames.AddRange(SideDataSource.Select(s => s.MarkerName));
                AddMarkerViewModel selectTabViewModel = new AddMarkerViewModel(_networkService, _eventAggregator, _userLogService, _appGlobalData)
                {
                    CurrentData = data,
                    MapTabNames = tabNames
                };
                // The dialog view model is built here with the same services this class uses, and
                // it is handed off through an event instead of being shown directly.
                _eventAggregator.GetEvent<PopupAddMarkerEvent>().Publish(selectTabViewModel);
            },ThreadOption.PublisherThread,true);
            #endregion

            #region 订阅增加轨迹描点线
            // Stores the track line that AddMapLineFromTrackEvent later turns into a fence. That
            // event needs this one to have been published first, because the handler reads
            // _currentMapLineFromTrack without a null check.
            _eventAggregator.GetEvent<SetCurrentMapLineDataEvent>().Subscribe(p =>
            {
                _currentMapLineFromTrack = p;
            });
           
            // The coordinates come from the stored track line. Colour, handles, type and zoom come
            // from the incoming message. IsFromTrack marks the data for the dialog.
            _eventAggregator.GetEvent<AddMapLineFromTrackEvent>().Subscribe(jsonModel=>
            {
                MarkerRectViewModel data = new MarkerRectViewModel();
                data.JingDu = _currentMapLineFromTrack.Longitude;
                data.WeiDu = _currentMapLineFromTrack.Latitude;
                data.MarkerColor = jsonModel.MarkerColor;
                data.MapHandle = jsonModel.MapHandle;
                data.MarkerType = jsonModel.MarkerType;
                data.MarkerHandle = jsonModel.MarkerHandle;
                data.ZoomLevel = jsonModel.ZoomLevel;
                data.IsFromTrack = true;
                // Each string is split again for every bound. JingDuStart and JingDuEnd are the
                // first and last longitudes, and the latitude bounds work the same way.
                data.JingDuStart = data.JingDu.Split(',').First().ToDouble();
                data.JingDuEnd = data.JingDu.Split(',').Last().ToDouble();
                data.WeiDuStart = data.WeiDu.Split(',').First().ToDouble();
                data.WeiDuEnd = data.WeiDu.Split(',').Last().ToDouble();
                //保存地图tab页名称
                List<string> tabNames = new List<string>();
                tabNames.AddRange(LineDataSource.Select(l => l.MarkerName));
                tabNames.AddRange(PointDataSource.Select(p => p.MarkerName));
                tabNames.AddRange(SideDataSource.Select(s => s.MarkerName));
                AddMarkerViewModel selectTabViewModel = new AddMarkerViewModel(_networkService, _eventAggregator, _userLogService, _appGlobalData)
                {
                    CurrentData = data, MapTabNames = tabNames
                };
                _eventAggregator.GetEvent<PopupAddMarkerEvent>().Publish(selectTabViewModel);
            });
            #endregion

            #region 订阅添加界栏到我的地图标签页
            // Handled on the UI thread, because it adds to the observable lists directly. A null
            // message is ignored.
            _eventAggregator.GetEvent<AddMarkerToMyMap>().Subscribe(p =>
            {
                if (p == null)
                {
                    return;
                }
                // The global fence dictionary keeps the first model stored for an id. The json
                // cache below follows the same rule, so a repeated id keeps its original cached
                // data but is still added to a list again.
                if (!FenceHelper.Instance.FenceDict.ContainsKey(p.MarkerId))
                {
                    FenceHelper.Instance.FenceDict.Add(p.MarkerId, p);
                }
                //保存json数据
                if (!_jsonModels.ContainsKey(p.MarkerId))
                {
                    // ConvertOtJson builds the json form that the map events use. It is created
                    // only for ids that are not yet cached.
                    MarkerJsonModel jsonModel = MarkerDto.ConvertOtJson(p);
                    _jsonModels.Add(p.MarkerId, jsonModel);
                }
                // Types 9 and 4 go to the line list, type 1 goes to the point list, and every
                // other type goes to the area list.
                if (p.MarkerType == 9 || p.MarkerType == 4)
                {
                    //显示到线标签数据表格中
                    LineDataSource.Add(p);
                }
                else if (p.MarkerType == 1)
                {
                    //显示到点标签数据表格中
                    PointDataSource.Add(p);
                }
                else
                {
                    //显示到面标签数据表格中
                    SideDataSource.Add(p);
                }
                //添加到地图tab名称列表中，在添加界栏的模块中用于检测地图tab名称的唯一性
                if (!_mapTabNames.Contains(p.MarkerName))
                {
                    // Names are kept only once. RemoveMarker takes a name out again when its fence
                    // is deleted.
                    _mapTabNames.Add(p.MarkerName);
                }
                //显示到地图上
                OnInsertElectricFence(p);
            },ThreadOption.UIThread,true);
            #endregion

            #region 订阅webconfig推送的配置
            // Server-pushed configuration changes arrive as JSON text, and they are handled on the
            // UI thread because they change the lists.
            _eventAggregator.GetEvent<WebConfigChangedEvent>().Subscribe(OnWebConfigChanged, ThreadOption.UIThread);
            #endregion

            #region 订阅编辑界栏结束时发的消息
            // When an edit on the map finishes, the new geometry is written into the cached json
            // model and saved to the server.
            _eventAggregator.GetEvent<EditMarkerCompletedEvent>()
                    .Subscribe(OnEditMarkerCompleted, ThreadOption.UIThread);
            #endregion
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        /// <param name="message"></param>
        private void ShowTip(string message)
        {
            // Published through the aggregator, so it can be called from the native callback
            // threads as well as from UI code.
            _eventAggregator.GetEvent<ShowTipEvent>()
                    .Publish(new TipWindowViewModel
                    {
                        Message = message
                    });
        }

        /// <summary>
        /// 处理编辑界栏结束消息的订阅
        /// </summary>
        /// <param name="p"></param>
        private void OnEditMarkerCompleted(EditMarkerCompletedEventParam p)
        {
            // A null message, or a marker id with no cached json model, is ignored. Only latitude,
            // longitude and radius are replaced before the model is saved.
            if (p == null)
            {
                return;
            }
            MarkerJsonModel model;
            if (_jsonModels.TryGetValue(p.MarkerId, out model))
            {
                model.Latitude = p.Latitude;
                model.Longitude = p.Longitude;
                model.Radius = p.Radius;
                // If another save is still waiting for its callback, SaveMarkerEx queues this
                // model instead of sending it.
                SaveMarkerEx(model);
            }
        }

        /// <summary>
        /// 处理webconfig推送配置的订阅
        /// </summary>
        /// <param name="jsonData"></param>
        private void OnWebConfigChanged(string jsonData)
        {
            // The fields are read by JSON path. msgType selects the kind of change, and any
            // message type other than 19 is ignored. changeType then picks add, edit or delete.
            JObject jsonObj = JsonConvert.DeserializeObject<JObject>(jsonData);
            int changeType = jsonObj.GetToken<int>("$.changeType");
            uint msgType = jsonObj.GetToken<uint>("$.msgType");
            if (msgType != 19)
            {
                return;
            }
            // The marker id is read once, before branching, because all three branches work on it.
            uint markerId = jsonObj.GetToken<uint>("$.data.markerId");

            //增加界栏
            if (changeType == 1)
            {
                // New fences from the server go into FenceHelper and the lists, but no json model
                // is cached for them here.
                OnAddNewMarker(jsonObj, markerId);
            }
            //编辑界栏
            else if (changeType == 2)
            {
                // An edit for an unknown id is dropped. The model in FenceHelper is updated in
                // place, so list rows bound to it see the new values, but the row stays in the
                // list it was already in.
                MarkerModel model = FenceHelper.Instance.GetFence(markerId);
                if (model == null)
                {
                    return;
                }
                model.MarkerName = jsonObj.GetToken<string>("$.data.name");
                model.TabType = jsonObj.GetToken<int>("$.data.regionTab");
                model.Longitude = jsonObj.GetToken<string>("$.data.arrayLng");
                model.Latitude = jsonObj.GetToken<string>("$.data.arrayLat");
                model.MarkerColor = jsonObj.GetToken<string>("$.data.color");
                model.MarkerTypeDesc = jsonObj.GetToken<string>("$.data.remark");
                model.Radius = jsonObj.GetToken<uint>("$.data.radius");
                model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                model.MarkerTypeDesc = jsonObj.GetToken<string>("$.data.remark");
                // A visible fence is redrawn by removing it and showing it again with the new
                // data. The cached _jsonModels entry takes the edited fields first; its share flag
                // and zoom stay as they were.
                MarkerJsonModel jsonModel = MarkerDto.ConvertOtJson(model);
                MarkerJsonModel cachedModel;
                if (_jsonModels.TryGetValue(markerId, out cachedModel))
                {
                    cachedModel.MarkerName = jsonModel.MarkerName;
                    cachedModel.TabType = jsonModel.TabType;
                    cachedModel.TabTypeDesc = jsonModel.TabTypeDesc;
                    cachedModel.MarkerDesc = jsonModel.MarkerDesc;
                    cachedModel.Longitude = jsonModel.Longitude;
                    cachedModel.Latitude = jsonModel.Latitude;
                    cachedModel.MarkerColor = jsonModel.MarkerColor;
                    cachedModel.Radius = jsonModel.Radius;
                    cachedModel.StatusDesc = jsonModel.StatusDesc;
                }
                // Only fences that are currently shown are redrawn, by removing them from the map
                // and then showing the freshly converted json model.
                if (model.IsChecked)
                {
                    _eventAggregator.GetEvent<RemoveFenceEvent>().Publish(markerId);
                    _eventAggregator.GetEvent<ShowFenceEvent>().Publish(jsonModel);
                }
            }
            //删除界栏
            else if (changeType == 3)
            {
                // Removes the fence locally. No server call is made, because the change already
                // came from the server.
                OnDelMarker(markerId);
            }
        }

        /// <summary>
        /// 删除界栏
        /// </summary>
        /// <param name="markerId"></param>
        private void OnDelMarker(uint markerId)
        {
            // An unknown id is ignored. The fence is removed from FenceHelper and from its list,
            // while _jsonModels and _mapTabNames are left as they are.
            MarkerModel model = FenceHelper.Instance.GetFence(markerId);
            if (model == null)
            {
                return;
            }
            FenceHelper.Instance.FenceDict.Remove(markerId);
            // Type 1 comes out of the point list, types 9 and 4 out of the line list, and any
            // other type out of the area list, matching the routing in the add handlers.
            if (model.MarkerType == 1)
            {
                PointDataSource.Remove(model);
            }
            else if (model.MarkerType == 9 || model.MarkerType==4)
            {
                LineDataSource.Remove(model);
            }
            else
            {
                SideDataSource.Remove(model);
            }
            // A checked fence is also on the map, so it is hidden there as well.
            if (model.IsChecked)
            {
                _eventAggregator.GetEvent<RemoveFenceEvent>().Publish(markerId);
            }
        }

        /// <summary>
        /// 添加新界栏
        /// </summary>
        /// <param name="jsonObj"></param>
        /// <param name="markerId"></param>
        private void OnAddNewMarker(JObject jsonObj, uint markerId)
        {
            // The pushed data holds the type, name, tab, comma-separated coordinate lists, colour,
            // remark and radius. The remark is stored in MarkerTypeDesc.
            int markerType = jsonObj.GetToken<int>("$.data.type");
            string name = jsonObj.GetToken<string>("$.data.name");
            int tabType = jsonObj.GetToken<int>("$.data.regionTab");
            string longitude = jsonObj.GetToken<string>("$.data.arrayLng");
            string latitude = jsonObj.GetToken<string>("$.data.arrayLat");
            string color = jsonObj.GetToken<string>("$.data.color");
            string remark = jsonObj.GetToken<string>("$.data.remark");
            uint radius = jsonObj.GetToken<uint>("$.data.radius");
            jsonObj.GetToken<int>("$.data.bShare");
            // The model starts unchecked unless MarkerModel sets a different default, so it is
            // listed but not drawn on the map.
            MarkerModel model = new MarkerModel
            {
                MarkerId = markerId,
                MarkerType = markerType,
                Longitude = longitude,
                Latitude = latitude,
                MarkerColor = color,
                MarkerName = name,
                TabType = tabType,
                TabTypeDesc = CommonHelper.GetTabTypeName(tabType),
                MarkerTypeDesc = remark,
                Radius = radius
            };
            // FenceDict.Add is called without checking for the id first, unlike the download and
            // add-to-map paths.
            FenceHelper.Instance.FenceDict.Add(model.MarkerId, model);
            if (model.MarkerType == 1)
            {
                PointDataSource.Add(model);
            }
            else if (model.MarkerType == 9 || model.MarkerType == 4)
            {
                LineDataSource.Add(model);
            }
            else
            {
                SideDataSource.Add(model);
            }
        }

        /// <summary>
        /// 保存新添加结栏到服务器
        /// </summary>
        /// <param name="model"></param>
        private void SaveMarkerEx(MarkerJsonModel model)
        {
            // A non-zero _lngLatDataPtr means a save is in flight and its buffers are not yet
            // freed. The model then waits in _pendingSaveModels until SaveNextPendingMarker picks
            // it up.
            if (_lngLatDataPtr != IntPtr.Zero)
            {
                _pendingSaveModels.Enqueue(model);
                return;
            }
            // The buffer is sized to GPSMapMarkerEx_S and filled field by field, in the order and
            // at the widths of that native structure. Any field added or resized there has to be
            // changed here in the same place.
            byte[] data = new byte[Marshal.SizeOf<GPSMapMarkerEx_S>()];
            int offset = 0;
            // BitConverter writes in the machine's byte order. Each numeric field moves the offset
            // forward by its own byte length.
            var markerIdData = BitConverter.GetBytes(model.MarkerId);
            Array.Copy(markerIdData, 0, data, offset, markerIdData.Length);
            offset += markerIdData.Length;
            var markerTypeData = BitConverter.GetBytes(model.MarkerType);
            Array.Copy(markerTypeData, 0, data, offset, markerTypeData.Length);
            offset += markerTypeData.Length;
            var tabTypeData = BitConverter.GetBytes(model.TabType);
            Array.Copy(tabTypeData, 0, data, offset, tabTypeData.Length);
            offset += tabTypeData.Length;
            // The owner written into the record is the logged-in user, not a value taken from the
            // model.
            var userIdData = BitConverter.GetBytes(UserHelper.Instance.CurrentUser.UserId);
            Array.Copy(userIdData, 0, data, offset, userIdData.Length);
            offset += userIdData.Length;
            // The share flag is written as an int, which is four bytes: 1 when AllowUserShared is
            // set, otherwise 0.
            var shareTypeData = BitConverter.GetBytes(model.AllowUserShared ? 1 : 0);
            Array.Copy(shareTypeData, 0, data, offset, shareTypeData.Length);
            offset += shareTypeData.Length;

            // The name field is 32 bytes and the colour field is 10 bytes. Longer UTF-8 text is
            // cut at that byte count, and shorter text leaves the rest of the field zero, because
            // a new byte array starts zeroed.
            var markerNameData = Encoding.UTF8.GetBytes(model.MarkerName ?? string.Empty);
            Array.Copy(markerNameData, 0, data, offset, Math.Min(markerNameData.Length, 32));
            offset += 32;
            var markerColorData = Encoding.UTF8.GetBytes(model.MarkerColor ?? string.Empty);
            Array.Copy(markerColorData, 0, data, offset, Math.Min(markerColorData.Length, 10));
            offset += 10;
            // The description goes through a cleared 64-byte scratch array, so the field is always
            // exactly 64 bytes, with zeros after the text.
            var tmpData = new byte[64];
            Array.Clear(tmpData, 0, 64);
            var markerDescData = Encoding.UTF8.GetBytes(model.MarkerDesc ?? string.Empty);
            Array.Copy(markerDescData, 0, tmpData, 0, Math.Min(markerDescData.Length, tmpData.Length));
            Array.Copy(tmpData, 0, data, offset, tmpData.Length);
            offset += 64;
            
            // Two 2-byte fields, both written as zero.
            var hotWordIndex = BitConverter.GetBytes((ushort)0);
            Array.Copy(hotWordIndex, 0, data, offset, hotWordIndex.Length);
            offset += hotWordIndex.Length;
            var hotWordLength = BitConverter.GetBytes((ushort)0);
            Array.Copy(hotWordLength, 0, data, offset, hotWordLength.Length);
            offset += hotWordLength.Length;

            // One byte set to 1, a length byte of 0, and then 64 zero bytes, so the map
            // description is always empty.
            var mapTypeData = new byte[] { 1 };
            Array.Copy(mapTypeData, 0, data, offset, mapTypeData.Length);
            offset += mapTypeData.Length;
            var mapDescLenData = new byte[1];
            Array.Copy(mapDescLenData, 0, data, offset, mapDescLenData.Length);
            offset += mapDescLenData.Length;
            var mapDescData = new byte[64];
            Array.Clear(mapDescData, 0, 64);
            Array.Copy(mapDescData, 0, data, offset, mapDescData.Length);
            offset += mapDescData.Length;

            // Zoom level and radius are written with the byte widths of the model's own property
            // types.
            var zoomLevelData = BitConverter.GetBytes(model.ZoomLevel);
            Array.Copy(zoomLevelData, 0, data, offset, zoomLevelData.Length);
            offset += zoomLevelData.Length;
            var radiusData = BitConverter.GetBytes(model.Radius);
            Array.Copy(radiusData, 0, data, offset, radiusData.Length);
            offset += radiusData.Length;
            // The point count comes from the latitude list; for example, "22.5,22.6,22.7" gives 3.
            // It is the last field written, so the offset is not advanced afterwards.
            uint nCount = (uint)model.Latitude.Split(',').Length;
            var nCountData = BitConverter.GetBytes(nCount);
            Array.Copy(nCountData, 0, data, offset, nCountData.Length);
            // BytesToPtr copies the buffer to unmanaged memory. ReleasePtr frees that memory with
            // FreeHGlobal once the save ends.
            _markerDataPtr = data.BytesToPtr(Marshal.SizeOf<GPSMapMarkerEx_S>());

            string newLat = model.Latitude;
            string newLng = model.Longitude;
            // The stored coordinates are converted back with the current map type before they are
            // packed. If either string is empty, ConvertToWGS leaves newLat and newLng as the
            // originals.
            int mapType = AppHelper.Instance.GetMapType();
            //转换坐标成wgs
            ConvertToWGS(mapType, model.Latitude, model.Longitude, ref newLat, ref newLng);
            // The loop runs over the converted longitudes. Each point is written as a 4-byte float
            // longitude followed by a 4-byte float latitude.
            string[] jingDuArray = newLng.Split(',');
            string[] weiDuArray = newLat.Split(',');
            byte[] lngLatData = new byte[Marshal.SizeOf<GPSLngLat_S>() * nCount];
            offset = 0;
            // For example, with two points the offsets are 0 and 4 for the first point and 8 and
            // 12 for the second, so 16 bytes are filled. Parsing uses the invariant culture, which
            // matches the dot-formatted strings that ConvertToWGS produces.
            for (int i = 0; i < jingDuArray.Length; i++)
            {
                var gcjJingDu = Convert.ToSingle(jingDuArray[i], CultureInfo.InvariantCulture);
                var gcjWeiDu = Convert.ToSingle(weiDuArray[i], CultureInfo.InvariantCulture);
                var jingDuData = BitConverter.GetBytes(gcjJingDu);
                Array.Copy(jingDuData, 0, lngLatData, offset, jingDuData.Length);
                offset += jingDuData.Length;
                var weiDuData = BitConverter.GetBytes(gcjWeiDu);
                Array.Copy(weiDuData, 0, lngLatData, offset, weiDuData.Length);
                offset += weiDuData.Length;
            }
            // Setting _lngLatDataPtr is what marks the save as in flight; SaveMarkerEx checks it
            // at entry.
            _lngLatDataPtr = lngLatData.BytesToPtr(lngLatData.Length);
            // The command carries the marker record pointer, the coordinate array pointer and the
            // number of points.
            CMDMapMarker pCmd = new CMDMapMarker
            {
                pMarker = (int)_markerDataPtr,
                pLngLat = (int)_lngLatDataPtr,
                nLngLatCount = (int)nCount
            };
            // The command structure gets its own unmanaged block, which ReleasePtr frees together
            // with the other two.
            _saveMarkerDataPtr = Marshal.AllocHGlobal(Marshal.SizeOf<CMDMapMarker>());
            Marshal.StructureToPtr(pCmd, _saveMarkerDataPtr, true);
            // The current map tab handle is copied into a local so that the call can take it by
            // reference inside the lambda.
            int handle = _mapHandle;
            DispatcherHelper.Run(() =>
            {
                // One marker is sent, and the result arrives through the NewAddMarkerCallBack
                // delegate held in _newAddMarkerCb.
                int ret = _networkService.AddMapMarkers(_saveMarkerDataPtr, 1, this.GetHandle(), _newAddMarkerCb, ref handle);
                // When the call fails at once, no callback follows. The buffers are freed here,
                // and the next queued save is started on the UI thread before the failure tip is
                // shown.
                if (ret != 0)
                {
                    ReleasePtr();
                    DispatcherHelper.CheckBeginInvokeOnUI(SaveNextPendingMarker);
                    ShowTip(ResourceHelper.FindKey("EditFenceFailedTip"));
                }
            });
        }

        /// <summary>
        /// 转成底图支持的坐标
        /// </summary>
        /// <param name="mapType"></param>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <param name="newLatitude"></param>
        /// <param name="newLongitude"></param>
        private void ConvertToWGS(int mapType, string latitude, string longitude, ref string newLatitude,
            ref string newLongitude)
        {
            // With an empty list, the method returns without writing to the out strings, so the
            // caller's preset values stay as they were.
            if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude))
            {
                return;
            }
            var weiDuArray = latitude.Split(',');//纬度
            var jingDuArray = longitude.Split(',');//经度
            // Only indexes present in both lists are used, so with uneven lists the extra trailing
            // entries are dropped.
            int len = Math.Min(jingDuArray.Length, weiDuArray.Length);
            StringBuilder latBuilder = new StringBuilder();
            StringBuilder lngBuilder = new StringBuilder();
            for (int i = 0; i < len; i++)
            {
                // Empty entries, as in "1,,2", are skipped. The output can therefore hold fewer
                // points than the input.
                if (string.IsNullOrEmpty(weiDuArray[i]) || string.IsNullOrEmpty(jingDuArray[i]))
                {
                    continue;
                }
                var weiDuw = weiDuArray[i].ToDouble();
                var jingDuw = jingDuArray[i].ToDouble();
                double weiDu = weiDuw;
                double jingDu = jingDuw;
                // ConverBackGps converts from the given map type. The original values are passed
                // in, and the converted ones come back through the ref arguments.
                PositionToAddressHelper.ConverBackGps(mapType, jingDuw, weiDuw, ref jingDu, ref weiDu);
                // Six decimals are kept, and any comma decimal separator from the current culture
                // becomes a dot. For example, 22.5 becomes "22.500000", which stays safe inside a
                // comma-separated list.
                string metricWeiDu = string.Format("{0:f6}", weiDu).ReplaceCommaToDot();
                string metricJingDu = string.Format("{0:f6}", jingDu).ReplaceCommaToDot();
                latBuilder.Append(metricWeiDu + ",");
                lngBuilder.Append(metricJingDu + ",");
            }
            // Every point is appended with a trailing comma, and Trim strips the last one. For
            // example, "22.500000,22.600000," becomes "22.500000,22.600000".
            newLatitude = latBuilder.ToString().Trim(',');
            newLongitude = lngBuilder.ToString().Trim(',');
        }

        /// <summary>
        /// 保存新界栏到服务器的回调函数
        /// </summary>
        /// <param name="nType"></param>
        /// <param name="pData"></param>
        /// <param name="pUsr"></param>
        private void NewAddMarkerCallBack(int nType, IntPtr pData, IntPtr pUsr)
        {
            // Failure and success are handled alike: the buffers are freed, the next queued save
            // is started on the UI thread, and a tip is shown. Any other nType leaves the buffers
            // in place, so later saves keep queuing.
            if ((int)LocationAction_e.LOCATION_INFOR_Failure == nType)
            {
                ReleasePtr();
                DispatcherHelper.CheckBeginInvokeOnUI(SaveNextPendingMarker);
                ShowTip(ResourceHelper.FindKey("EditFenceFailedTip"));
            }
            else if ((int)ServerOption_e.MO_CMD_S_SUCCESS == nType)
            {
                ReleasePtr();
                DispatcherHelper.CheckBeginInvokeOnUI(SaveNextPendingMarker);
                ShowTip(ResourceHelper.FindKey("EditFenceSucTip"));
            }
        }

        /// <summary>
        /// 保存下一个等待保存的界栏
        /// </summary>
        private void SaveNextPendingMarker()
        {
            // Starts at most one save. The next one is started when this save's callback or
            // immediate failure frees the buffers again.
            if (_pendingSaveModels.Count > 0)
            {
                SaveMarkerEx(_pendingSaveModels.Dequeue());
            }
        }

        /// <summary>
        /// Frees all three unmanaged blocks that one save allocates and resets each pointer to
        /// zero. Resetting _lngLatDataPtr is what lets the next SaveMarkerEx send instead of queue.
        /// </summary>
        private void ReleasePtr()
        {
            if (_saveMarkerDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_saveMarkerDataPtr);
                _saveMarkerDataPtr = IntPtr.Zero;
            }
            if (_markerDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_markerDataPtr);
                _markerDataPtr = IntPtr.Zero;
            }
            if (_lngLatDataPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_lngLatDataPtr);
                _lngLatDataPtr = IntPtr.Zero;
            }

        }

        /// <summary>
        ///     选择界栏对象
        /// </summary>
        /// <param name="model"></param>
        private void OnSelectElectricFence(MarkerModel model)
        {
            // The model is always recorded as _selectedItem. Its cached json model is published
            // only when the fence is checked, and therefore drawn.
            if (model == null)
            {
                return;
            }
            _selectedItem = model;
            if (model.IsChecked)
            {
                if (_jsonModels.ContainsKey(model.MarkerId))
                {
                    _eventAggregator.GetEvent<SelectFenceEvent>().Publish(_jsonModels[model.MarkerId]);
                }
            }
        }

        /// <summary>
        ///     移除界栏
        /// </summary>
        /// <param name="model"></param>
        private void OnRemoveElectricFence(MarkerModel model)
        {
            // Publishes the map removal only when the row is unchecked. A checked row, or a null
            // one, leaves the map as it is.
            if (model == null || model.IsChecked)
            {
                return;
            }
            _eventAggregator.GetEvent<RemoveFenceEvent>().Publish(model.MarkerId);
        }

        /// <summary>
        ///     在地图上显示界栏
        /// </summary>
        /// <param name="model"></param>
        private void OnInsertElectricFence(MarkerModel model)
        {
            // Only checked rows with a cached json model are shown. A row with no cached model,
            // such as one added by a pushed change, is not drawn by this method.
            if (model == null || !model.IsChecked)
            {
                return;
            }
            MarkerJsonModel fence;
            if (_jsonModels.TryGetValue(model.MarkerId, out fence))
            {
                CommonHelper.LogDebug(string.Format("show marker: name({0}),type({1}),zoom level({2})", fence.MarkerName, fence.TabTypeDesc, fence.ZoomLevel));
                _eventAggregator.GetEvent<ShowFenceEvent>().Publish(fence); 
            }
        }

        /// <summary>
        ///     数据加载完成，下载地图界栏标签页中保存的地图标注数据
        /// </summary>
        private void OnLoaded()
        {
            // _hasLoaded is never reset in this class, so the download runs once per instance.
            // Later loads keep the lists that are already filled.
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            IsBusy = true;
            // The cache and all three lists are emptied before the download callbacks start
            // filling them again.
            _jsonModels.Clear();
            PointDataSource.Clear();
            SideDataSource.Clear();
            LineDataSource.Clear();
            // The download delegate is created only once and stored in a static field, so the
            // first instance's method is the one registered for later instances too.
            if (_downMapCallback == null)
            {
                _downMapCallback = DownMapCallback;
            }
            // The extended download is opened when UserHelper's AppVersion is at least 8200825.
            // Otherwise the older open call is used. Both write the new handle into _mapHandle.
            if (UserHelper.Instance.AppVersion >= 8200825)
            {
                _networkService.OpenMapTabDownEx(ref _mapHandle);
            }
            else
            {
                _networkService.OpenMapTabDown(ref _mapHandle);
            }
            // The download is started and then the callback is registered on the same handle.
            // ReleaseMapTabHandle later stops and closes that handle.
            _networkService.StartMapTabDown(_mapHandle);
            _networkService.RegMapTabDownCB(_mapHandle, this.GetHandle(), _downMapCallback);
        }

        /// <summary>
        ///     删除地图标注回调接口
        /// </summary>
        /// <param name="pmsg"></param>
        /// <param name="pusr"></param>
        private void DeleteMarkerCallback(IntPtr pmsg, IntPtr pusr)
        {
            // Runs on the native callback thread; list changes are sent to the UI thread. It reads
            // _deletingItem, the fence recorded when the delete was sent.
            GPSMCMsg_S msg = pmsg.IntPtrToStruct<GPSMCMsg_S>();
            // The tip defaults to the failure text and is switched to the success text only when
            // nResult is 0.
            string tipMessage = ResourceHelper.FindKey("DeleteMarkerFailed");
            // On success the deletion is logged with the fence's id and name. The lists are then
            // updated on the UI thread, and DeleteFenceEvent carries the id to other subscribers.
            if (msg.nResult == 0)
            {
                //添加日志
                _userLogService.WriteLog(
                        UserLogDef.USRLOG_MAIN_TYPE_LOGIN,
                        UserLogDef.USRLOG_LOGIN_SUB_TYPE_DEL_MAP_MARKER,
                        String.Format("{0}", _deletingItem.MarkerId),
                        _appGlobalData.LocalAddr,
                        _appGlobalData.MacAddr,
                        //改成英文日志的时候直接显示拉框名称
                        ResourceHelper.FindKey("Delete") + " " + _deletingItem.MarkerName,
                        _appGlobalData.PcLoginUsrName,
                        _deletingItem.MarkerName);
                // RemoveMarker runs later on the UI thread and reads _deletingItem at that point,
                // not at the moment of this callback.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    RemoveMarker();
                });
                _eventAggregator.GetEvent<DeleteFenceEvent>().Publish(_deletingItem.MarkerId);
                tipMessage = ResourceHelper.FindKey("DeleteMarkerSuccess");
            }
            else
            {
                CommonHelper.Info(string.Format("delete marker({0},{1}) failed,error code({2}),error message:{3}",
                        _deletingItem.MarkerId, _deletingItem.MarkerName, msg.nResult,
                        ErrorHelper.GetErrorString(msg.nResult)));
            }
            // The tip is published for both outcomes. Afterwards the native message is released
            // with MCReleaseMsg, which must come after its fields have been read.
            _eventAggregator.GetEvent<ShowTipEvent>()
                .Publish(
                    new TipWindowViewModel
                    {
                        Message = tipMessage
                    });

            //释放内存
            _networkService.MCReleaseMsg(pmsg);
        }

        /// <summary>
        ///     删除界栏
        /// </summary>
        private void RemoveMarker()
        {
            // The name is removed first, so a new fence can reuse it in the add dialog.
            _mapTabNames.Remove(_deletingItem.MarkerName);
            // Type 1 is removed from the point list, types 10, 3 and 2 from the area list, and
            // every other type from the line list. Removing a model that is not in the chosen list
            // changes nothing.
            if (_deletingItem.MarkerType == 1)
            {
                PointDataSource.Remove(_deletingItem);
            }
            else if (_deletingItem.MarkerType == 10 || _deletingItem.MarkerType == 3 || _deletingItem.MarkerType == 2)
            {
                SideDataSource.Remove(_deletingItem);
            }
            else
            {
                LineDataSource.Remove(_deletingItem);
            }
            // The fence is also taken out of the global dictionary and the json cache. After that,
            // no other path in this class can show or select it.
            FenceHelper.Instance.FenceDict.Remove(_deletingItem.MarkerId);
            _jsonModels.Remove(_deletingItem.MarkerId);
        }

        /// <summary>
        ///     处理下载地图界栏标签页的回调，主要处理下载结束信号的消息
        /// </summary>
        /// <param name="ntype"></param>
        /// <param name="pdata"></param>
        /// <param name="pusr"></param>
        private void DownMapCallback(int ntype, IntPtr pdata, IntPtr pusr)
        {
            // Runs on the native download thread. The current base map type is read once per
            // message and used for coordinate conversion.
            int mapType = AppHelper.Instance.GetMapType();
            // For ntype 4 the payload is a GPSMapMarker_S. It is converted to both a MarkerModel
            // and a json model, and both get the same converted coordinates.
            if (4 == ntype)
            {
                GPSMapMarker_S data = pdata.IntPtrToStruct<GPSMapMarker_S>();
                var model=MarkerDto.ConvertDto(data);
                string newLatitude = model.Latitude, newLongitude = model.Longitude;
                // Conversion uses the marker's stored map type as the source and the current map
                // type as the target. ConvertFromWGS leaves the strings unchanged when the two
                // already match.
                ConvertFromWGS(mapType, data.nMapType, model.Latitude, model.Longitude, ref newLatitude, ref newLongitude);
                model.Latitude = newLatitude;
                model.Longitude = newLongitude;
                CommonHelper.LogDebug(string.Format("marker id:{0},lat:{1},lng:{2}", model.MarkerId, model.Latitude, model.Longitude));
                // FenceDict keeps the first model seen for an id, while the list below still
                // receives this new model.
                if (!FenceHelper.Instance.FenceDict.ContainsKey(model.MarkerId))
                {
                    FenceHelper.Instance.FenceDict.Add(model.MarkerId, model);
                }
                model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                // The json model gets the converted coordinates, the tab description and a status
                // text built from the marker and tab descriptions, so the map shows the same shape
                // as the list.
                var jsonModel = MarkerDto.ConvertDtoJson(data);
                jsonModel.Longitude = newLongitude;
                jsonModel.Latitude = newLatitude;
                jsonModel.TabTypeDesc = model.TabTypeDesc;
                jsonModel.StatusDesc = CommonHelper.GenerateMarkerStatusDesc(model.MarkerTypeDesc, model.TabTypeDesc);
                // Only the first json model for an id is cached, so a repeated download leaves the
                // earlier one in place.
                if (!_jsonModels.ContainsKey(model.MarkerId))
                {
                    _jsonModels.Add(model.MarkerId,jsonModel);
                }
                // The observable lists are bound to the UI, so each add is posted to the UI
                // thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (data.nMarkerType == 1)
                    {
                        PointDataSource.Add(model);
                    }
                    else if (data.nMarkerType == 4 || data.nMarkerType == 9)
                    {
                        LineDataSource.Add(model);
                    }
                    else
                    {
                        SideDataSource.Add(model);
                    }
                });
            }
            //如果是线类型界栏
            else if (5 == ntype)
            {
                // For a line record, the json model is built from the embedded Marker part, and
                // the map type is read from there as well. The row always goes to the line list.
                GPSMapLine_S data = pdata.IntPtrToStruct<GPSMapLine_S>();
                var model = MarkerDto.ConvertDto(data);
                string latitude = model.Latitude, longitude = model.Longitude;
                ConvertFromWGS(mapType,data.Marker.nMapType, model.Latitude, model.Longitude, ref latitude, ref longitude);
                model.Latitude = latitude;
                model.Longitude = longitude;
                CommonHelper.LogDebug(string.Format("marker id:{0},lat:{1},lng:{2}", model.MarkerId, model.Latitude, model.Longitude));
                if (!FenceHelper.Instance.FenceDict.ContainsKey(model.MarkerId))
                {
                    FenceHelper.Instance.FenceDict.Add(model.MarkerId, model);
                }
                model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                var jsonModel = MarkerDto.ConvertDtoJson(data.Marker);
                jsonModel.TabTypeDesc = model.TabTypeDesc;
                jsonModel.Longitude = longitude;
                jsonModel.Latitude = latitude;
                jsonModel.StatusDesc = CommonHelper.GenerateMarkerStatusDesc(model.MarkerTypeDesc, model.TabTypeDesc);
                if (!_jsonModels.ContainsKey(model.MarkerId))
                {
                    _jsonModels.Add(model.MarkerId,jsonModel);
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() => LineDataSource.Add(model));
            }
            //如果是多边形类型界栏
            else if (7 == ntype)
            {
                // For this kind of record the payload pointer is parsed directly by MarkerDto, and
                // the map type comes from the converted model. Routing follows the marker type,
                // the same way as for ntype 4.
                MarkerModel model = MarkerDto.ConvertExDto(pdata);
                string latitude = model.Latitude, longitude = model.Longitude;
                ConvertFromWGS(mapType,model.MapType, model.Latitude, model.Longitude, ref latitude, ref longitude);
                model.Latitude = latitude;
                model.Longitude = longitude;
                if (!FenceHelper.Instance.FenceDict.ContainsKey(model.MarkerId))
                {
                    FenceHelper.Instance.FenceDict.Add(model.MarkerId, model);
                }
                model.TabTypeDesc = CommonHelper.GetTabTypeName(model.TabType);
                var jsonModel = MarkerDto.ConvertExDtoJson(pdata);
                jsonModel.Longitude = longitude;
                jsonModel.Latitude = latitude;
                jsonModel.TabTypeDesc = model.TabTypeDesc;
                jsonModel.StatusDesc = CommonHelper.GenerateMarkerStatusDesc(model.MarkerTypeDesc, model.TabTypeDesc);
                if (!_jsonModels.ContainsKey(model.MarkerId))
                {
                    _jsonModels.Add(model.MarkerId, jsonModel);
                }
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    if (model.MarkerType == 1)
                    {
                        PointDataSource.Add(model);
                    }
                    else if (model.MarkerType == 4 || model.MarkerType == 9)
                    {
                        LineDataSource.Add(model);
                    }
                    else
                    {
                        SideDataSource.Add(model);
                    }
                });
            }

            //如果是结束的消息
            if (2 == ntype)
            {
                // On the end message the busy flag is cleared and the download handle is released,
                // both on the UI thread.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
            //如果是服务器关闭内存不足等异常，接收异常消息，释放资源
            if (3 == ntype)
            {
                // Handled like the end message, so an aborted download also clears the busy flag
                // and frees the handle.
                DispatcherHelper.CheckBeginInvokeOnUI(() =>
                {
                    IsBusy = false;
                    ReleaseMapTabHandle();
                });
            }
        }

        /// <summary>
        ///     关闭下载地图协议栈的资源
        /// </summary>
        private void ReleaseMapTabHandle()
        {
            // Stop comes before close. The zero check and the reset mean that a second end or
            // error message does not close the handle twice.
            if (_mapHandle != 0)
            {
                _networkService.StopMapTabDown(_mapHandle);
                _networkService.CloseMapTabDown(_mapHandle);
                _mapHandle = 0;
            }
        }

        /// <summary>
        /// 转化开始数据库存到级联中的经纬度为移动端发送的嫩模的坐标
        /// </summary>
        /// <param name="targetMapType">目标地图类型（指定移动端需要的地图类型）</param>
        /// <param name="sourceMapType">地图web平台存在的地图类型</param>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        /// <param name="newLatitude"></param>
        /// <param name="newLongitude"></param>
        private void ConvertFromWGS(int targetMapType, int sourceMapType, string latitude, string longitude, ref string newLatitude, ref string newLongitude)
        {
            // Returns without writing the out strings when either list is empty, or when
            // IsGpsMatchTheMap says the source and target map types already agree. The caller then
            // keeps its unconverted values.
            if (string.IsNullOrEmpty(latitude) || string.IsNullOrEmpty(longitude) || IsGpsMatchTheMap(targetMapType, sourceMapType))
            {
                return;
            }
            string[] latitudeArray = latitude.Split(',');
            string[] longitudeArray = longitude.Split(',');
            // Only indexes present in both lists are used, and empty entries are skipped, so the
            // output may have fewer points than the input.
            int length = Math.Min(latitudeArray.Length, longitudeArray.Length);
            StringBuilder latBuilder = new StringBuilder();
            StringBuilder lngBuilder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                if (string.IsNullOrEmpty(latitudeArray[i]) || string.IsNullOrEmpty(longitudeArray[i]))
                {
                    continue;
                }
                var metricLat = latitudeArray[i].ToDouble();
                var metricLng = longitudeArray[i].ToDouble();
                // For source type 0, ConvertGps converts to the target type. With target 26, the
                // conversion runs only when _appGlobalData.Lang is not "zh-CN".
                if (sourceMapType == 0)
                {
                    if (targetMapType == 26)
                    {
                        if (_appGlobalData.Lang != "zh-CN")
                        {
                            PositionToAddressHelper.ConvertGps(targetMapType, metricLng, metricLat, ref metricLng,
                                ref metricLat);
                        }
                    }
                    else
                    {
                        PositionToAddressHelper.ConvertGps(targetMapType, metricLng, metricLat, ref metricLng,
                            ref metricLat);
                    }
                }
                else
                {
                    //百度坐标转换为国测局坐标
                    if (sourceMapType == 2 &&
                        (targetMapType == 0 || targetMapType == 9))
                    {
                        // BD2GCJ takes longitude and latitude but returns latitude first through
                        // its out arguments. The same order applies to GCJ2BD, BD2WGS and GCJ2WGS
                        // below.
                        PositionToAddressHelper.BD2GCJ(metricLng, metricLat, out metricLat, out metricLng);
                    }
                    //国测局坐标转换为百度坐标
                    else if ((sourceMapType == 1 || sourceMapType == 3) && targetMapType == 3)
                    {
                        // Source types 1 and 3 convert to BD only for target 3. Pairs not covered
                        // by these branches keep their values and are only reformatted.
                        PositionToAddressHelper.GCJ2BD(metricLng, metricLat, out metricLat, out metricLng);
                    }
                    //百度转回全球WGS坐标系
                    else if (sourceMapType == 2 && (targetMapType == 14 || targetMapType == 22))
                    {
                        PositionToAddressHelper.BD2WGS(metricLng, metricLat, out metricLat, out metricLng);
                    }
                    //国测局坐标转回全球WGS坐标系
                    else if (sourceMapType == 1 &&
                             (targetMapType == 14 || targetMapType == 22))
                    {
                        PositionToAddressHelper.GCJ2WGS(metricLng, metricLat, out metricLat, out metricLng);
                    }
                }
                // As in ConvertToWGS, values are written with six decimals and a dot separator,
                // and the trailing comma is trimmed after the loop.
                string metricWeiDu = string.Format("{0:f6}", metricLat).ReplaceCommaToDot();
                string jingDu = string.Format("{0:f6}", metricLng).ReplaceCommaToDot();
                latBuilder.Append(metricWeiDu + ",");
                lngBuilder.Append(jingDu + ",");
            }
            newLatitude = latBuilder.ToString().Trim(',');
            newLongitude = lngBuilder.ToString().Trim(',');
        }

        /// <summary>
        /// 判断ggps的地图类型和目标地图类型是否匹配
        /// </summary>
        /// <param name="targetMapType"></param>
        /// <param name="gpsMapType"></param>
        /// <returns></returns>
        private bool IsGpsMatchTheMap(int targetMapType, int gpsMapType)
        {
            // Returns true for target 3 with source 2, for targets 0 or 9 with sources 1 or 3, and
            // for target 14 with source 0. For example, target 9 with source 3 returns true, and
            // ConvertFromWGS then leaves the coordinates untouched.
            if (targetMapType == 3 && gpsMapType == 2)
            {
                return true;
            }
            if (targetMapType == 0 || targetMapType == 9)
            {
                if (gpsMapType == 1 || gpsMapType == 3)
                {
                    return true;
                }
            }
            if (gpsMapType == 0 && targetMapType == 14)
            {
                return true;
            }
            return false;
        }
    }
}
