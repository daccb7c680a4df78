/*
 * Builds and maintains a vehicle and group tree for a WPF TreeView, using the device and group
 * lists held by DeviceManager. A load runs LoadDeviceTree on a background task. It filters the
 * devices, creates a VehicleNode for each one (with optional ChannelNode children), creates group
 * nodes and links everything under a root node with id 0. Online counts can be added to group
 * names. The results are then handed to Vehicles, VehicleDevices, VehicleGroups and the
 * vehicleCache field on the UI thread. After that, Prism events and web configuration messages
 * change the existing nodes in place: they add, move, rename and delete vehicles and groups, and
 * refresh icons, channels and online order. The check and uncheck commands push a check state down
 * to descendants and channels, and up through the parents as true, false or null.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Service;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewClientWpf.Controls.UserControls;
using CommonStructs = NewClientWpf.Infrastructure.CommonStructs;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Model.JsonModel;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;

namespace NewClientWpf.Controls
{
    /// <summary>
    /// Tree view model. Each property with a backing field notifies bindings through Set or
    /// RaisePropertyChanged. The plain auto-properties are configuration that the hosting view sets
    /// before the first load, because LoadDeviceTree reads them only while it builds the tree.
    /// </summary>
    public class VehicleTreeViewModel : ObservableBase
    {
        /// <summary>
        /// The order matters here. The collections exist before anything can use them, and InitIoc
        /// resolves the event aggregator before Subscribe calls GetEvent on it. OnLoaded later
        /// removes and re-adds the same handlers, so at most one copy of each handler stays
        /// attached.
        /// </summary>
        public VehicleTreeViewModel()
        {
            VehicleDevices = new List<VehicleNode>();
            Vehicles = new ObservableCollection<DeviceNode>();
            IsSupportSearch = true;
            InitIoc();
            InitCommand();
            Subscribe();
            IsJtDevOnly = false;
            // Every completed device load from DeviceManager rebuilds the tree, even after the
            // first load has already run.
            DeviceManager.Instance.LoadVechilesCompletedEvent += Instance_LoadVechilesCompletedEvent;
        }

        /// <summary>
        /// Runs on whatever thread DeviceManager raises the event on. It marks the tree as loaded
        /// so that a later OnLoaded does not start a second load of its own. The rebuild is sent to
        /// the UI thread because StartLoadVehicles clears the bound Vehicles collection.
        /// </summary>
        private void Instance_LoadVechilesCompletedEvent(object sender, LoadVechilesCompletedEventArgs e)
        {
            _hasLoaded = true;
            DispatcherHelper.RunAsync(() =>
            {
                StartLoadVehicles();
            });
        }

        /// <summary>
        /// 存储不需要显示的监控对象，一般作用于需要过滤掉的监控对象
        /// </summary>
        public List<string> LsHideVehicle { get; set; }
        /// <summary>
        /// 只获取交通主管部门监控对象，默认为false
        /// </summary>
        public bool IsJtDevOnly { get; set; }

        /// <summary>
        /// 是否支持监控对象树节点选中框
        /// </summary>
        public bool IsSupportCheck { get; set; }

        /// <summary>
        /// 是否支持树节点搜索
        /// </summary>
        public bool IsSupportSearch { get; set; }

        /// <summary>
        ///     是否显示车辆下数通道
        /// </summary>
        public bool ShowChannels { get; set; }

        /// <summary>
        ///     是否显示车辆上下线数
        /// </summary>
        public bool ShowOnlineNum { get; set; }

        /// <summary>
        ///     同时选中设备和通道
        /// </summary>
        public bool SelectBothDeviceAndChannel { get; set; }

        /// <summary>
        ///     单独选择通道
        /// </summary>
        public bool SelectChannelsOnly { get; set; }

        /// <summary>
        ///     展开所有车辆树
        /// </summary>
        public bool ExpandAll { get; set; }

        /// <summary>
        ///     复选框是否选中
        /// </summary>
        public bool CheckAll { get; set; }


        /// <summary>
        /// Read by LoadDeviceTree at build time. When it is true, only vehicles with IsOnline == 1
        /// enter the tree, and group names show only the online count.
        /// </summary>
        private bool _isOnlyShowOnline;

        private int _comboxShowOnlyOnline;

        private bool _isBusy;

        private ObservableCollection<DeviceNode> _Vehicles;

        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Maps a device's numeric id (nID, or Id in web messages) to its VehicleNode. It is
        /// replaced as a whole on the UI thread at the end of every load. The event handlers below
        /// use it for lookups, and it includes vehicles hidden by LsHideVehicle.
        /// </summary>
        private readonly Dictionary<int, VehicleNode> vehicleCache = new Dictionary<int, VehicleNode>();

        /// <summary>
        ///     车辆/分组树节点
        /// </summary>
        public ObservableCollection<DeviceNode> Vehicles
        {
            get { return _Vehicles; }
            set { Set(() => Vehicles, ref _Vehicles, value); }
        }

        /// <summary>
        ///     车辆列表是否需要显示在线车辆
        /// </summary>
        public bool IsOnlyShowOnline
        {
            get { return _isOnlyShowOnline; }
            set
            {
                Set(() => IsOnlyShowOnline, ref _isOnlyShowOnline, value);
                // Keeps the integer combo box value in step with the flag: true gives 1 and false
                // gives 0. Writing ComboxShowOnlyOnline directly does not change IsOnlyShowOnline.
                ComboxShowOnlyOnline = IsOnlyShowOnline ? 1 : 0;
            }
        }

        /// <summary>
        ///     车辆列表是否只显示在线车辆
        /// </summary>
        public int ComboxShowOnlyOnline
        {
            get { return _comboxShowOnlyOnline; }
            set { Set(() => ComboxShowOnlyOnline, ref _comboxShowOnlyOnline, value); }
        }

        /// <summary>
        ///     IsBusy只给程序讲述，不给控件使用
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Notifies only on a real change, so writing the same value twice raises no
                // PropertyChanged.
                if (_isBusy != value)
                {
                    _isBusy = value;
                    RaisePropertyChanged(() => IsBusy);
                }
            }
        }


        /// <summary>
        ///     车辆/分组树节点
        /// </summary>
        public List<VehicleNode> VehicleDevices { get; set; }

        /// <summary>
        ///     获取过滤条件
        /// </summary>
        public Func<DeviceModel, bool> FilterFunc { get; set; } = p => { return true; };

        /// <summary>
        ///     选中车辆事件
        /// </summary>
        public ICommand VehicleNodeSelectedCommand { get; private set; }

        /// <summary>
        ///     节点切换事件
        /// </summary>
        public ICommand SelectNodeChangedCommand { get; set; }

        /// <summary>
        ///     模糊搜索
        /// </summary>
        public ICommand FuzzySearchCommand { get; private set; }

        /// <summary>
        ///     搜索车辆命令
        /// </summary>
        public ICommand SearchVehicleCommand { get; private set; }

        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadedCommand { get; private set; }

        /// <summary>
        /// 卸载命令
        /// </summary>
        public ICommand UnloadedCommand { get; private set; }

        /// <summary>
        /// 复选中命令
        /// </summary>
        public ICommand CheckedCommand { get; private set; }
        /// <summary>
        /// 复选取消命令
        /// </summary>
        public ICommand UncheckedCommand { get; private set; }
        /// <summary>
        /// 节点被点击
        /// </summary>
        public ICommand NodeClickedCommand { get; private set; }

        /// <summary>
        /// 集团节点
        /// </summary>
        public List<DeviceNode> VehicleGroups { get; set; }

        /// <summary>
        ///     车辆类型筛选条件
        /// </summary>
        public int FilterDevType { get; set; }

        /// <summary>
        /// When this list is non-null and non-empty, only devices whose DevType is in it are
        /// loaded. A null or empty list puts no limit on device types.
        /// </summary>
        public List<int> SpecificDevTypes { get; set; }
        /// <summary>
        /// 是否显示任务级别标识
        /// </summary>
        public bool ShowTaskLevel { get; set; }
        /// <summary>
        /// 默认选中的车辆
        /// </summary>
        public string DefSelectDev { get; set; }
        /// <summary>
        /// 获取选择的节点
        /// </summary>
        public List<DeviceNode> SelectedNodes
        {
            get
            {
                // Check-box mode reports what is checked, and any other mode reports what is
                // selected. Both lists are built fresh on each read.
                return  IsSupportCheck? GetCheckedNodes(): GetSelectedNode();
            }
        }


        #region 私有方法
        /// <summary>
        /// 获取选中的车辆节点
        /// </summary>
        /// <returns></returns>
        private List<DeviceNode> GetCheckedNodes()
        {
            // Collects devices whose IsChecked is exactly true, then the checked children of every
            // device. Partially checked (null) nodes and group nodes are never returned.
            List<DeviceNode> checkedNodes = new List<DeviceNode>();
            checkedNodes.AddRange(VehicleDevices.Where(v => v.IsChecked == true));

            VehicleDevices.ForEach(d =>
            {
                IEnumerable<DeviceNode> channels = d.ChildNodes.Where(c => c.IsChecked == true);
                // Reuses the result if it is already a list, so the Where filter is not enumerated
                // twice, once for Any and once for AddRange.
                IList<DeviceNode> nodes = (channels as IList<DeviceNode>) ?? channels.ToList();

                if (nodes.Any())
                {
                    checkedNodes.AddRange(nodes);
                }
            });

            return checkedNodes;
        }


        /// <summary>
        /// 获取选中的车辆节点
        /// </summary>
        /// <returns></returns>
        private List<DeviceNode> GetSelectedNode()
        {
            // Selection mode. Selected devices and selected channel children are gathered
            // separately, and ShowChannels and SelectBothDeviceAndChannel decide which of the two
            // lists to return.
            List<DeviceNode> devNodes = new List<DeviceNode>(VehicleDevices.Where(d=>d.IsSelected));

            List<DeviceNode> channelNodes =new List<DeviceNode>( VehicleDevices.SelectMany(v => v.ChildNodes, (v, f) => new { v, f })
                .Where(t => t.f.IsSelected)
                .Select(t => t.f));

            // Example: device A is selected and channel 2 of device B is selected. With
            // ShowChannels off the result is [A]. With both flags on it is [A, B channel 2]. With
            // only ShowChannels on it is [B channel 2].
            if (ShowChannels)
            {
                if (SelectBothDeviceAndChannel)
                {
                    devNodes.AddRange(channelNodes);
                }
                else
                {
                    return channelNodes;
                }
            }

            return devNodes;
        }




        /// <summary>
        /// Runs on a worker task started by StartLoadVehicles. Every node is built in local
        /// dictionaries, and the bound collections and instance fields are touched only inside the
        /// UI dispatch near the end.
        /// </summary>
        private void LoadDeviceTree()
        {
            Dictionary<int, DeviceNode> groupCache = new Dictionary<int, DeviceNode>();
            Dictionary<int, VehicleNode> vehicleCache = new Dictionary<int, VehicleNode>();
            
            // Devices are visited with higher IOnline first and then by name, and they are added
            // to the local cache in that order. OnRefreshOnlineInfo later moves nodes while
            // treating online siblings as coming before offline ones.
            DeviceManager.Instance.Devices.OrderByDescending(d=>d.IOnline).ThenBy(device => device.DevName)
                .Where(dd=>FilterFunc(dd))
                .ToList()
                .ForEach(vehicle =>
            {
                // Skips devices whose DevType equals FilterDevType, devices whose GPS data comes
                // from a third party, and devices with ProtocolType 17 or 18. With FilterDevType
                // left at its default 0, devices whose DevType is 0 are skipped here.
                bool isJt808Dev = vehicle.ProtocolType==17 || vehicle.ProtocolType==18;
                if ((vehicle.DevType == FilterDevType
                     || vehicle.IsGpsDataFromThirdParty) || isJt808Dev)
                {
                    return;
                }

                // Applies the optional SpecificDevTypes list after the filters above.
                if (SpecificDevTypes != null && SpecificDevTypes.Any() && !SpecificDevTypes.Contains(vehicle.DevType))
                    return;

                // This cache belongs to the current load only; it is copied into the instance
                // field on the UI thread once the tree is built.
                if (!vehicleCache.ContainsKey(vehicle.nID))
                {
                    // The icon comes from the Jt state manager or from the regular status path,
                    // depending on IsJtDev. ExpandAll and CheckAll set the starting expansion and
                    // check state. ParentNodeId holds the device's group id until the linking step
                    // below.
                    VehicleNode node = new VehicleNode()
                    {
                        Id = vehicle.nID,
                        NodeName = vehicle.VechileNo,
                        NodeId = vehicle.DevID,
                        DevId = vehicle.DevID,
                        DevIcon = vehicle.VehicleIcon,
                        IsOnline = vehicle.IOnline,
                        NodeIcon = vehicle.IsJtDev? GetJtVehicleNodeIcon(vehicle):GetVehicleNodeIcon(vehicle),
                        ParentNodeId = vehicle.nGroup,
                        NodeType = CommonStructs.DeviceNodeType.Device,
                        ShowSelect=IsSupportCheck,
                        ChannelNum =vehicle.ChannelNum,
                        IsExpanded = ExpandAll,
                        IsChecked = CheckAll,
                        PeripheralProtocol = vehicle.PeripheralProtocol,
                        ProtocolType = vehicle.ProtocolType,
                        IoNum = vehicle.IoNum,
                        IoNames = vehicle.IoNames,
                        DevType = vehicle.DevType
                    };

                    //添加子通道节点
                    if (ShowChannels)
                    {
                        // Adds one ChannelNode for each index from 0 to ChannelNum - 1 for which
                        // ChannelEnable(i) returns true. Example: ChannelNum 4 with indexes 0, 1
                        // and 3 enabled gives three children with ChannelIndex 0, 1 and 3, so a
                        // child's position need not equal its ChannelIndex.
                        for (int i = 0; i < node.ChannelNum; i++)
                        {
                            if (vehicle.ChannelEnable.ChannelEnable(i))
                            {
                                node.ChildNodes.Add(new ChannelNode()
                                {
                                    ChannelIndex = (uint) i,
                                    NodeName = CommonHelper.GetChannelName(vehicle.Channels, i),
                                    NodeType = CommonStructs.DeviceNodeType.Channel,
                                    NodeId = vehicle.DevID.ToString(),
                                    NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                                    ParentNode = node,
                                    ShowSelect = IsSupportCheck,
                                    IsChecked = false,
                                    IsPrivacy = vehicle.PrivacyChannels.ChannelEnable(i, false)
                                });
                            }
                        }
                    }

                    // The node enters the cache only if it passes the Jt filter (when IsJtDevOnly
                    // is set) and the online filter (when IsOnlyShowOnline is set). A node that
                    // fails is dropped together with its channel children.
                    if (IsJtDevOnly)
                    {
                        if (vehicle.IsJtDev)
                        {
                            if (!IsOnlyShowOnline)
                            {
                                vehicleCache.Add(vehicle.nID,node);
                            }
                            else
                            {
                                if (node.IsOnline == 1)
                                    vehicleCache.Add(vehicle.nID,node);
                            }
                        }
                    }
                    else
                    {
                        if (!IsOnlyShowOnline)
                        {
                            vehicleCache.Add(vehicle.nID, node);
                        }
                        else
                        {
                            if (node.IsOnline == 1)
                                vehicleCache.Add(vehicle.nID, node);
                        }
                    }
                }
            });

            // Creates one node per group, in name order. If two groups share an nID, the first one
            // in name order is kept.
            DeviceManager.Instance.DeviceGroups.OrderBy(g => g.Name).ToList().ForEach(group =>
            {
                if (groupCache.ContainsKey(group.nID)) return;

                groupCache.Add(group.nID,new DeviceGroupNode()
                        {
                            Id = group.nID,
                            NodeName = group.Name,
                            NodeId = group.nID.ToString(),
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp",
                            ParentNodeId = group.nParent,
                            NodeType = CommonStructs.DeviceNodeType.ChildGroup,
                            ShowSelect=IsSupportCheck,
                            IsExpanded = ExpandAll,
                            IsChecked = CheckAll,
                        });
            });
            
            // The root is created after the groups, and groupCache[0] is assigned through the
            // indexer. A server group with nID 0 is therefore replaced by this root.
            _root = new RootNode()
            {
                NodeName = ResourceHelper.FindKey("RootDeviceNode"),
                NodeId = "0",
                NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/root.bmp",
                ParentNodeId = Int32.MinValue,
                NodeType = CommonStructs.DeviceNodeType.Root,
                IsExpanded = true,
                ShowSelect = IsSupportCheck,
                IsChecked = CheckAll
            };
            //物理根节点，它的id为0
            groupCache[0] = _root;

            //通过group将树串起来
            DeviceManager.Instance.DeviceGroups.OrderBy(g => g.Name).ToList().ForEach(g =>
            {
                // Links each group to its parent. A group whose parent id is unknown is attached
                // to the root. A group with id 0 or with itself as parent is only logged, so it
                // stays out of the tree but remains in groupCache.
                if (groupCache.TryGetValue(g.nID, out DeviceNode group))
                {
                    if (g.nID != 0 && g.nID != g.nParent)
                    {
                        if(groupCache.TryGetValue(g.nParent,out DeviceNode parent))
                        {
                            parent.ChildNodes.Add(group);
                            group.ParentNode = parent;
                        }
                        else
                        {
                            group.ParentNode = _root;
                            _root.ChildNodes.Add(group);
                        }
                    }
                    else
                    {
                        CommonHelper.LogDebug(
                            $"an loop exists between groups: group name({g.Name}),group id({g.nID}),group parent id({g.nParent})");
                    }
                }
            });
            //将树串起来
            foreach (var item in vehicleCache.Values.ToList())
            {
                if (item.ParentNodeId == 0 && vehicleCache.ContainsKey(item.Id))
                {
                    if (LsHideVehicle == null || LsHideVehicle.Count <= 0 || !LsHideVehicle.Contains(vehicleCache[item.Id].NodeId))
                    {
                        groupCache[0].ChildNodes.Add(vehicleCache[item.Id]);
                        vehicleCache[item.Id].ParentNode = groupCache[0];
                    }
                }
                else if (vehicleCache.ContainsKey(item.Id) && groupCache.ContainsKey(item.ParentNodeId))
                {
                    if (LsHideVehicle == null || LsHideVehicle.Count <= 0 || !LsHideVehicle.Contains(vehicleCache[item.Id].NodeId))
                    {
                        groupCache[item.ParentNodeId].ChildNodes.Add(vehicleCache[item.Id]);
                        vehicleCache[item.Id].ParentNode = groupCache[item.ParentNodeId];
                    }
                }
                else if (vehicleCache.ContainsKey(item.Id))
                {
                    if (LsHideVehicle == null || LsHideVehicle.Count <= 0 || !LsHideVehicle.Contains(vehicleCache[item.Id].NodeId))
                    {
                        groupCache[0].ChildNodes.Add(vehicleCache[item.Id]);
                        vehicleCache[item.Id].ParentNode = groupCache[0];
                    }
                }
            }

            //过滤掉其它集团
            List<DeviceNode> groups = groupCache.Values.Where(p => p.NodeType == CommonStructs.DeviceNodeType.Root).ToList();

            //设置标题属性
            if (ShowOnlineNum)
            {
                List<DeviceNode> nodes = new List<DeviceNode>();
                groupCache.Values.ToList().ForEach(g =>
                {
                    // The list is shared between iterations, so it must be cleared or the counts
                    // would add up from group to group.
                    nodes.Clear();
                    g.GetTotalVehicles(nodes);
                    int onlineNum = nodes.OfType<VehicleNode>().Count(v => v.IsOnline == 1);

                    if (!IsOnlyShowOnline)
                        g.NodeName = $"{g.NodeName}({onlineNum}/{nodes.Count()})";
                    else
                    {
                        // All is true for an empty list, so a group that has no vehicles at all is
                        // removed as well. The root has no ParentNode, so the null-conditional
                        // leaves it in place.
                        if (nodes.OfType<VehicleNode>().All(vehicle => vehicle.IsOnline != 1))
                        {
                            g.ParentNode?.ChildNodes?.Remove(g);
                        }

                        g.NodeName = $"{g.NodeName}({onlineNum})";
                    }
                });
            }


            //在UI线程绑定
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                groups.ForEach(g =>
                    {
                        Vehicles.Add(g);
                    });
                // The field is cleared first so that no node from a previous load survives next to
                // the new ones.
                this.vehicleCache.Clear();
                foreach (var pair in vehicleCache)
                    this.vehicleCache.Add(pair.Key, pair.Value);
                VehicleDevices =new List<VehicleNode>(vehicleCache.Values);
                VehicleGroups = new List<DeviceNode>(groupCache.Values);
                // Removes hidden vehicles from the search combo box's list. It walks backwards so
                // that RemoveAt does not shift entries that have not been visited yet.
                if (SearchCombox != null)
                {
                    if (SearchCombox.Vehicles?.Count > 0)
                    {
                        for (int i = SearchCombox.Vehicles.Count - 1; i >= 0; i--)
                        {
                            if (LsHideVehicle != null && LsHideVehicle.Contains(SearchCombox.Vehicles[i].DevId))
                            {
                                SearchCombox.Vehicles.RemoveAt(i);
                            }
                        }
                    }
                }
            });

            //设置默认选中的车辆
            if (!string.IsNullOrEmpty(DefSelectDev))
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(500);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        OnSearchVehicle(DefSelectDev);
                    });
                });
            }
        }

        /// <summary>
        /// Regular status path. DeviceManager state plus the alarm text from DeviceAlarmManager are
        /// turned into a status code, and GetDevStateIconByStatus maps that code to an image.
        /// </summary>
        private string GetVehicleNodeIcon(DeviceModel dev)
        {
            //获取设备状态信息

            VehicleStateModel status = DeviceManager.Instance.GetStatus(dev.DevID);
            //获取设备告警信息
            string alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(status, dev);

            int vehicleStatus = DeviceManager.Instance.GetVehicleStatusIcon(dev.IOnline, status, alarmInfo);

            return GetDevStateIconByStatus(dev.VehicleIcon, vehicleStatus);

        }

        /// <summary>
        /// Jt path. It reads JtVehicleStateManager state, passes the online flag as IOnline == 1,
        /// and does no alarm lookup.
        /// </summary>
        private string GetJtVehicleNodeIcon(DeviceModel dev)
        {
            //获取设备状态信息

            JtVehicleStateModel status = JtVehicleStateManager.Instance.GetStatus(dev.DevID);

            int vehicleStatus = DeviceManager.Instance.GetJtVehileStatus(status,dev.IOnline == 1);

            return GetDevStateIconByStatus(dev.VehicleIcon, vehicleStatus);

        }

        /// <summary>
        /// Maps a status code to an image suffix, starting from _offline: 0 gives _online, 3
        /// _alarm, 9 _stopaccon, 10 _stopaccoff and 2 _parkaccon. Any other code keeps _offline.
        /// Example: icon index 4 with status 3 gives ".../Map/4_alarm.bmp".
        /// </summary>
        private string GetDevStateIconByStatus(int iconIndex,int status)
        {
            string icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_offline.bmp", iconIndex);
            switch (status)
            {
                case 0:
                    icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_online.bmp", iconIndex);
                    break;
                case 3:
                    icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_alarm.bmp", iconIndex);
                    break;
                case 9:
                    icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_stopaccon.bmp", iconIndex);
                    break;
                case 10:
                    icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_stopaccoff.bmp", iconIndex);
                    break;
                case 2:
                    icon = string.Format("pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{0}_parkaccon.bmp", iconIndex);
                    break;

            }
            return icon;
        }

        /// <summary>
        /// Resolves the shared Prism event aggregator from the service locator. Subscribe,
        /// Unsubscribe and DoDevIconChanged all depend on it.
        /// </summary>
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// The generic parameter types must match the CommandParameter the view sends. A
        /// DelegateCommand&lt;DeviceNode&gt; expects a DeviceNode, and the fuzzy search command
        /// expects ItemSelectedEventArgs.
        /// </summary>
        private void InitCommand()
        {
            SearchVehicleCommand = new DelegateCommand<string>(OnSearchVehicle);
            LoadedCommand = new DelegateCommand(OnLoaded);
            UnloadedCommand = new DelegateCommand(OnUnloaded);

            CheckedCommand = new DelegateCommand<DeviceNode>(OnChecked);
            UncheckedCommand = new DelegateCommand<DeviceNode>(OnUnchecked);
            NodeClickedCommand = new DelegateCommand<DeviceNode>(OnNodeClicked);
            VehicleNodeSelectedCommand = new DelegateCommand<DeviceNode>(OnVehicleNodeSelected);
            FuzzySearchCommand = new DelegateCommand<ItemSelectedEventArgs>(OnFuzzySearch);
        }

        /// <summary>
        /// Searches by the chosen item's DevName. OnSearchVehicle compares this with NodeName,
        /// which was filled from VechileNo when the tree was built. A missing item gives a null
        /// name, and the search then does nothing.
        /// </summary>
        private void OnFuzzySearch(ItemSelectedEventArgs param)
        {
            if (param == null)
                return;
            OnSearchVehicle(param.SelectedItem?.DevName);
        }
        /// <summary>
        /// Only forwards the node to a SelectNodeChangedCommand assigned from outside. Nothing
        /// happens when none is set.
        /// </summary>
        private void OnVehicleNodeSelected(DeviceNode node)
        {
            if (node == null) return;

            SelectNodeChangedCommand?.Execute(node);
        }

        /// <summary>
        /// A group or the root expands itself, and each of its descendants is collapsed, unchecked
        /// and has its channels cleared. A device clears only its own channels. In both cases the
        /// parents are then updated upwards.
        /// </summary>
        private void OnUnchecked(DeviceNode node)
        {
            if (node == null) return;

            if (node.NodeType == CommonStructs.DeviceNodeType.ChildGroup || node.NodeType == CommonStructs.DeviceNodeType.Root)
            {
                //展开选中的节点
                node.IsExpanded = true;
                //设置取消选中该节点下的所有车辆
                List<DeviceNode> children = new List<DeviceNode>();
                node.GetTotalNodes(children);
                children.ForEach(n =>
                {
                    n.IsExpanded = false;
                    n.IsChecked = false;
                    DoSetChannelCheckState(n, false);
                });
                children = null;
            }
            else if (node.NodeType == CommonStructs.DeviceNodeType.Device)
            {
                DoSetChannelCheckState(node, false);
            }

            DoSetParentCheckState(node, false);
        }

        /// <summary>
        /// Set by the hosting view. OnSearchVehicle passes it to TreeViewHelper.SelectItem to
        /// select and reveal a vehicle.
        /// </summary>
        public TreeView tree { get; set; }

        /// <summary>
        /// Tri-state update of the parents. For a device, the siblings are all vehicles under its
        /// parent (from GetTotalVehicles) except the device itself. For a group, they are the
        /// parent's direct ChildNodes except the group. A root model falls into neither branch,
        /// which ends the recursion. Example: A, B and C sit under group G. Checking A while B and
        /// C are checked sets G to true. Unchecking C afterwards sets G to null.
        /// </summary>
        private void DoSetParentCheckState(DeviceNode model, bool? nodeChecked)
        {
            //如果下属节点被选中，则设置上级目录也必须为选中状态，如果获取消选中，需要判断该设备下所有节点是否有选中状态
            if (model.NodeType == CommonStructs.DeviceNodeType.Device)
            {
                DeviceNode parent = model.ParentNode;
                if (parent == null)
                {
                    return;
                }

                List<DeviceNode> nodes = new List<DeviceNode>();

                parent.GetTotalVehicles(nodes);

                IEnumerable<DeviceNode> childrenNodeChecked = nodes.Except(new List<DeviceNode>(){model});
                //如果节点是选中状态，则设置父目录也为选中状态
                if (nodeChecked == true)
                {
                    // The parent becomes true only when every other vehicle is also checked, and
                    // is partial (null) otherwise. The recursion then moves up using the parent's
                    // new state.
                    bool? parentChecked = childrenNodeChecked.All(x => x.IsChecked == true) ? true : (bool?)null;
                    parent.IsChecked = parentChecked;
                    DoSetParentCheckState(parent, parentChecked);
                    return;
                }
                //获取消选中的状态下
                if (nodeChecked == false)
                {
                    // The parent becomes false only when no other vehicle is checked in any way,
                    // and is null otherwise.
                    bool? parentChecked = childrenNodeChecked.All(x => x.IsChecked == false) ? false : (bool?)null;
                    parent.IsChecked = parentChecked;
                    DoSetParentCheckState(parent, parentChecked);
                    return;
                }

                //逐级设置父目录节点的选中状态为null
                while (parent != null)
                {
                    
                    parent.IsChecked = null;
                    parent = parent.ParentNode;
                }
            }
            else if (model.NodeType == CommonStructs.DeviceNodeType.ChildGroup)
            {
                DeviceNode parent = model.ParentNode;
                if (parent == null)
                {
                    return;
                }

                // Copies the children so that removing the model does not change the tree itself.
                List<DeviceNode> childrenNodes = new List<DeviceNode>(parent.ChildNodes);
                childrenNodes.Remove(model);

                if (!nodeChecked.HasValue)
                {
                    while (parent != null)
                    {

                        parent.IsChecked = null;
                        parent = parent.ParentNode;
                    }

                    return;
                }

                if (nodeChecked == true)
                {
                    bool? parentChecked = childrenNodes.All(x => x.IsChecked == true) ? true : (bool?)null;
                    parent.IsChecked = parentChecked;
                    DoSetParentCheckState(parent, parentChecked);
                    return;
                }

                bool? parentUnchecked = childrenNodes.All(x => x.IsChecked == false) ? false : (bool?)null;
                parent.IsChecked = parentUnchecked;
                DoSetParentCheckState(parent, parentUnchecked);
            }
        }

        /// <summary>
        /// A partial (null) state is treated as false. Clicking a partially checked group therefore
        /// unchecks its whole subtree through OnUnchecked.
        /// </summary>
        private void OnNodeClicked(DeviceNode node)
        {
            if (node == null) return;

            if (!node.IsChecked.HasValue)
            {
                node.IsChecked = false;
            }


            if (node.IsChecked == true)
            {
                OnChecked(node);
            }
            else if (node.IsChecked == false)
            {
                OnUnchecked(node);
            }
        }

        /// <summary>
        /// Mirror of OnUnchecked. A group or the root checks every descendant and its channels, but
        /// descendants keep their expansion state, and the parents are then updated to true or
        /// null.
        /// </summary>
        private void OnChecked(DeviceNode node)
        {
            if (node == null) return;

            if (node.NodeType == CommonStructs.DeviceNodeType.ChildGroup || node.NodeType == CommonStructs.DeviceNodeType.Root)
            {
                //展开选中的节点
                node.IsExpanded = true;
                //设置选中该节点下的所有车辆
                List<DeviceNode> children = new List<DeviceNode>();
                node.GetTotalNodes(children);
                children.ForEach(n =>
                {
                    n.IsChecked = true;
                    DoSetChannelCheckState(n, true);
                });
                children = null;
            }
            else if (node.NodeType == CommonStructs.DeviceNodeType.Device)
            {
                DoSetChannelCheckState(node, true);
            }

            DoSetParentCheckState(node, true);
        }

        /// <summary>
        /// Acts only when channels are shown and check boxes are on. It works on a ToList snapshot
        /// of the device's children and sets each one to the given state.
        /// </summary>
        private void DoSetChannelCheckState(DeviceNode dev, bool state)
        {
            if (ShowChannels && IsSupportCheck)
            {
                ObservableCollection<DeviceNode> nodes = dev.ChildNodes;
                if (nodes == null)
                {
                    return;
                }

                nodes.ToList().ForEach(c => { c.IsChecked = state; });
            }
        }

        /// <summary>
        /// Root of the latest load. Added or moved vehicles fall back to it when their group is
        /// unknown. It is null until the first LoadDeviceTree has built it.
        /// </summary>
        private RootNode _root;


        #endregion

        #region 加载树相关



        /// <summary>
        /// 加载命令
        /// </summary>
        private void OnLoaded()
        {
            Unsubscribe();
            Subscribe();
            DeviceManager.Instance.LoadVechilesCompletedEvent += Instance_LoadVechilesCompletedEvent;

            if (_hasLoaded)
                return;

            _hasLoaded = true;
            IsBusy = true;
            StartLoadVehicles();
        }

        /// <summary>
        /// 卸载命令
        /// </summary>
        private void OnUnloaded()
        {
            Unsubscribe();
        }

        /// <summary>
        /// 移除订阅
        /// </summary>
        public void Unsubscribe()
        {
            DeviceManager.Instance.LoadVechilesCompletedEvent -= Instance_LoadVechilesCompletedEvent;
            _eventAggregator.GetEvent<RefreshVehicleIconEvent>().Unsubscribe(OnRefreshVehicleIcon);
            _eventAggregator.GetEvent<DevInfoChangedEvent>().Unsubscribe(OnDevInfoChanged);
            _eventAggregator.GetEvent<WebConfigChangedEvent>().Unsubscribe(OnWebConfigChanged);
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Unsubscribe(OnRefreshOnlineInfo);
        }


        /// <summary>
        ///     开始加载车辆
        /// </summary>
        private void StartLoadVehicles()
        {

            IsBusy = true;
            Vehicles.Clear();
            VehicleDevices?.Clear();
            System.Threading.Tasks.Task.Factory.StartNew(LoadDeviceTree);
        }

        /// <summary>
        /// Written from the DeviceManager event thread and read by OnLoaded on the UI thread, so it
        /// is volatile.
        /// </summary>
        private volatile bool _hasLoaded;
        /// <summary>
        /// Optional. When set, vehicles hidden by LsHideVehicle are removed from its list after
        /// each load.
        /// </summary>
        public VehicleSearchCombox SearchCombox { get; set; }

        /// <summary>
        /// 搜索车辆方法
        /// </summary>
        /// <param name="vehicleNo"></param>
        private void OnSearchVehicle(string vehicleNo)
        {
            if(!IsSupportSearch)
                return;

            if (string.IsNullOrEmpty(vehicleNo))
                return;

            VehicleNode model =
                VehicleDevices.FirstOrDefault(v => v.NodeName == vehicleNo);

            if (model == null)
                return;

            //展开父节点，选中车辆节点
            List<DeviceNode> parentNodes = new List<DeviceNode>();

            TreeViewHelper.GetParentNode(model.ParentNode, parentNodes);
            TreeViewHelper.SelectItem(tree,model, parentNodes);

            //复选框选中
            model.IsChecked = true;
        }


        /// <summary>
        /// 订阅消息
        /// </summary>
        private void Subscribe()
        {
            _eventAggregator.GetEvent<DevInfoChangedEvent>().Subscribe(OnDevInfoChanged,ThreadOption.UIThread,true);
            _eventAggregator.GetEvent<WebConfigChangedEvent>().Subscribe(OnWebConfigChanged,ThreadOption.UIThread);
            _eventAggregator.GetEvent<RefreshVehicleOnlineInfoEvent>().Subscribe(OnRefreshOnlineInfo,ThreadOption.UIThread);
            _eventAggregator.GetEvent<RefreshVehicleIconEvent>().Subscribe(OnRefreshVehicleIcon,ThreadOption.UIThread);
        }

        /// <summary>
        /// For each entry, the device is resolved by DevId to its nID and then to the cached node.
        /// Nodes already in the reported state are skipped. Otherwise the node is moved among its
        /// siblings to keep online ones first and in name order, and IsOnline is then updated.
        /// </summary>
        private void OnRefreshOnlineInfo(List<VehicleOnlineParam> info)
        {
            if (info == null)
                return;

            info.ForEach(online=>
            {
                DeviceModel dev = DeviceManager.Instance.GetDevice(online.DevId);

                if (dev == null) return;

                if (vehicleCache.TryGetValue(dev.nID, out VehicleNode node))
                {
                    int devOnline = node.IsOnline;

                    // IsOnline is stored as 1 or 0, so the comparison is made against the reported
                    // bool.
                    if ((devOnline == 1) == online.Online)
                        return;

                    // A vehicle hidden by LsHideVehicle has no parent and is skipped entirely,
                    // including the IsOnline update.
                    if (node.ParentNode == null) return;


                    try
                    {
                        var items = node.ParentNode.ChildNodes;

                        int location = items.IndexOf(node);

                        // Coming online: the node goes just after the last online device whose
                        // lower-cased NodeName is ordinally less than or equal to the lower-cased
                        // DevName. Example: for online siblings "a1" and "c3", device "b2" lands
                        // right after "a1". If no such device exists, it takes the position of the
                        // first vehicle node.
                        if (devOnline == 0 && online.Online)
                        {
                            DeviceNode maxName = items.LastOrDefault(
                                v => v.NodeType == CommonStructs.DeviceNodeType.Device &&
                                     ((VehicleNode) v).IsOnline == 1 && string.CompareOrdinal(v.NodeName.ToLower(), dev.DevName.ToLower()) <= 0);

                            int index = 0;
                            if (maxName == null)
                            {
                                var firstNode = items.OfType<VehicleNode>().FirstOrDefault();
                                if (firstNode != null)
                                {
                                    index = items.IndexOf(firstNode);
                                }
                            }
                            else
                            {
                                index = items.IndexOf(maxName) + 1;
                            }

                            items.Move(location, index);

                        }
                        else if (devOnline == 1 && !online.Online)
                        {

                            // Going offline: the node moves to the position of the last offline
                            // device whose name sorts at or below its own.
                            DeviceNode node1 = items.LastOrDefault(
                                v => v.NodeType == CommonStructs.DeviceNodeType.Device &&
                                     ((VehicleNode) v).IsOnline == 0 &&
                                     string.CompareOrdinal(v.NodeName.ToLower(), dev.DevName.ToLower()) <= 0);

                            if (node1 == null)
                            {
                                VehicleNode vehicleNode = items.OfType<VehicleNode>().LastOrDefault(v => v.IsOnline == 0);
                                // With no offline sibling at all, the node moves to the end of the
                                // list.
                                int position = vehicleNode == null ? items.Count - 1 : items.IndexOf(vehicleNode);
                                items.Move(location, position);
                            }
                            else
                            {
                                items.Move(location, items.IndexOf(node1));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonHelper.Info(ex.Message+",stack trace:"+ex.StackTrace);
                    }

                    // Runs after the move. If the move throws, the exception is logged and this
                    // update still runs.
                    node.IsOnline = online.Online ? 1 : 0;
                }


            });
        }

        /// <summary>
        /// DoDevIconChanged publishes this same event, so for this view model's own changes the
        /// icon is set again to the value it already holds.
        /// </summary>
        private void OnRefreshVehicleIcon(RefreshVehicleIconEventParam info)
        {
            if (info == null)
                return;

            if (vehicleCache.ContainsKey(info.Id))
            {
                vehicleCache[info.Id].NodeIcon = info.VehiIcon;
            }
        }

        /// <summary>
        /// Parses the message and reads changeType and msgType. It dispatches on msgType: 7 for
        /// device records, 515 and 563 for groups, and 531 for the peripheral protocol. Any parse
        /// or lookup failure is logged and the message is dropped.
        /// </summary>
        private void OnWebConfigChanged(string jsonData)
        {
            try
            {
                JObject obj = JsonConvert.DeserializeObject<JObject>(jsonData);

                int changeType = obj.GetToken<int>("$.changeType");

                uint msgId = obj.GetToken<uint>("$.msgType");

                switch (msgId)
                {
                    // An Add for an id that is already cached is handled as an edit, so a repeated
                    // Add never creates a second node.
                    case 7:    //监控对象信息
                        DevJsonModel dev = obj.GetToken<DevJsonModel>("$.data");

                        if (dev == null)
                            return;

                        //新增车辆
                        if (changeType == (uint)CommonStructs.ChangeType.Add)
                        {
                            if (vehicleCache.ContainsKey(dev.Id))
                                //修改车辆
                                DoDevInfoChanged(dev);
                            else
                                DoAddDev(dev);

                        }
                        //修改车辆
                        else if (changeType == CommonStructs.ChangeType.Edit)
                        {
                            //修改车辆
                            DoDevInfoChanged(dev);
                        }
                        //删除车辆
                        else if (changeType == CommonStructs.ChangeType.Delete)
                        {
                            DoDeleteDev(dev.DevId);
                        }

                        break;
                    case 515: //监控对象分组
                        var group = obj.GetToken<DevGroupJsonModel>("$.data");
                        if (group == null)
                            return;

                        DoDevGroupChanged(changeType, group);

                        break;
                    // Finds the vehicle by its DevId string. A Delete sets the protocol to
                    // UnBound, and any other change type copies data.peripheralProtocol.
                    case 531:

                        string devId = obj.GetToken<string>("$.data.devIdNo");

                        VehicleNode model = VehicleDevices.FirstOrDefault(v => v.NodeId == devId);
                        if (model == null)
                        {
                            return;
                        }

                        if (!vehicleCache.ContainsKey(model.Id))
                        {
                            return;
                        }

                        if (changeType == (uint)CommonStructs.ChangeType.Delete)
                        {
                            vehicleCache[model.Id].PeripheralProtocol = (int) CommonStructs.PeripheralProtocol.UnBound;
                        }
                        else
                        {
                            int peripheralProtocol = obj.GetToken<int>("$.data.peripheralProtocol");
                            vehicleCache[model.Id].PeripheralProtocol = peripheralProtocol;
                        }
                        break;
                    case 563://监控对象分组(终端管理集团)
                      
                        var group_  = obj.GetToken<DevGroupJsonModel>("$.data");
                        if (group_ == null)
                            return;

                        DoDevGroupChanged(changeType, group_);          

                        break;
                }
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("an exception occurred in OnWebConfigChanged,error message is :"+ex.Message+ ",stack trace is :"+ex.StackTrace);
            }
        }
        
        /// <summary>
        /// 新增车辆
        /// </summary>
        /// <param name="device"></param>
        private void DoAddDev(DevJsonModel device)
        {
            if (device.DevType != null && FilterDevType != 0 &&
               device.DevType == FilterDevType)
                return;

            VehicleNode node = new VehicleNode()
            {
                NodeId = device.DevId,
                NodeName = device.PlateNo,
                DevId = device.DevId,
                ParentNodeId = device.GroupId,
                DevIcon = device.DevIcon,
                ChannelNum = device.ChNum,
                IoNum = device.IoNum,
                Id = device.Id,
                Sim = device.SimCard,
                ShowSelect = IsSupportCheck
            };

            if (device.DevType != null) node.DevType = (int) device.DevType;

            //获取通道的名称
            if (device.ChannelNames != null)
            {
                // The channel names arrive as one comma-separated string, and the split result is
                // indexed by channel number.
                node.Channels = device.ChannelNames.Split(',');
            }

            // Creates channel nodes only for enabled indexes below ChNum, named through
            // GetChannelName from the split names.
            if (ShowChannels && device.ChNum > 0)
            {
                for (int i = 0; i < device.ChNum; i++)
                {
                    if (device.EnableChannels.ChannelEnable(i))
                    {
                        ChannelNode channel = new ChannelNode()
                        {
                            ChannelIndex = (uint) i,
                            NodeName = CommonHelper.GetChannelName(node.Channels, i),
                            NodeId = device.DevId,
                            NodeType = CommonStructs.DeviceNodeType.Channel,
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                            ParentNode = node,
                            ParentNodeId = node.Id
                        };
                        node.ChildNodes.Add(channel);
                    }
                }
            }

            if (device.IoNames !=null)
            {
                //获取io的名称
                node.IoNames = device.IoNames.Split(',');
            }


            node.Company = device.Company;
            node.IsOnline = device.Online;

            // Only the online or offline image is chosen here. The alarm and parking images come
            // from the status paths used at load time.
            node.NodeIcon = device.Online == 1
                ? $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{node.DevIcon}_online.bmp"
                : $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{node.DevIcon}_offline.bmp";


            // The device goes under its group, or under the root when that group is unknown. If no
            // load has built the root yet, nothing is added.
            DeviceNode group = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == device.GroupId) ??_root;

            if (group != null)
            {
                node.ParentNode = group;
                group.ChildNodes.Add(node);
                ObjectExtension.Add(vehicleCache, node.Id, node);
                VehicleDevices.Add(node);
            }
        }

        /// <summary>
        /// 删除车辆
        /// </summary>
        /// <param name="devId"></param>
        private void DoDeleteDev(string devId)
        {
            try
            {
                VehicleNode node = VehicleDevices.FirstOrDefault(v => v.NodeId == devId);

                if (node == null)
                {
                    return;
                }

                if (!vehicleCache.ContainsKey(node.Id))
                {
                    return;
                }


                vehicleCache[node.Id].ParentNode.ChildNodes.Remove(vehicleCache[node.Id]);

                VehicleDevices.Remove(vehicleCache[node.Id]);
                vehicleCache.Remove(node.Id);
            }
            catch (Exception ex)
            {
                CommonHelper.LogDebug("DoDeleteDev failed,error message("+ex.Message+")");
            }
        }

        /// <summary>
        /// 修改设备信修改   改车辆信息
        /// </summary>
        /// <param name="model"></param>
        private void DoDevInfoChanged(DevJsonModel model)
        {
            if (model == null)
                return;

            VehicleNode node = VehicleDevices.FirstOrDefault(v => v.NodeId == model.DevId);

            if (node == null)
            {
                return;
            }

            if (vehicleCache.ContainsKey(node.Id))
                try
                {
                    DoDevChannelChanged(vehicleCache[node.Id], model);
                    DoDevIoChanged(vehicleCache[node.Id], model);
                    DoDevIconChanged(vehicleCache[node.Id], model);
                    DoDevParentChanged(vehicleCache[node.Id], model);
                    //修改名称
                    DoDevBaseInfoChanged(vehicleCache[node.Id], model);
                }
                catch (Exception ex)
                {
                    CommonHelper.LogDebug("DoDevInfoChanged failed,error message("+ex.Message+")");
                }

        }

        /// <summary>
        /// 修改设备的通道
        /// </summary>
        /// <param name="srcNode"></param>
        /// <param name="newNode"></param>
        private void DoDevChannelChanged(VehicleNode srcNode, DevJsonModel newNode)
        {
            if (!ShowChannels)
            {
                return;
            }

            var newChannelNames = newNode.ChannelNames.Split(',');

            if (srcNode.ChannelNum != newNode.ChNum)
            {
                if (srcNode.ChannelNum > newNode.ChNum)
                {
                    // ChannelIndex + 1 <= ChNum is the same test as ChannelIndex < ChNum. With
                    // ChNum 2, indexes 0 and 1 are kept.
                    List<ChannelNode> channelNodes = srcNode.ChildNodes.OfType<ChannelNode>()
                        .Where(c => c.ChannelIndex + 1 <= newNode.ChNum).ToList();

                    srcNode.ChildNodes.Clear();

                    if (channelNodes.Any())
                        srcNode.ChildNodes.AddRange(channelNodes);
                }
                else
                {
                    for (int i = srcNode.ChannelNum; i < newNode.ChNum; i++)
                    {
                        srcNode.ChildNodes.Add(new ChannelNode()
                        {
                            ChannelIndex = (uint) i,
                            NodeName = newChannelNames[i],
                            NodeId = srcNode.NodeId,
                            NodeType = CommonStructs.DeviceNodeType.Channel,
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                            ParentNode = srcNode,
                        });
                    }
                }

                srcNode.ChannelNum = newNode.ChNum;
            }

            // Every remaining channel index must have an entry in the comma-split name list.
            srcNode.ChildNodes.OfType<ChannelNode>().ToList().ForEach(ch => { ch.NodeName = newChannelNames[ch.ChannelIndex]; });

            srcNode.Channels = newChannelNames;


            //修改设备的通道号
            DeviceModel dev = DeviceManager.Instance.GetDevice(srcNode.DevId);

            // The same channel data is also written into the shared DeviceModel, so other readers
            // of DeviceManager see the new count and names.
            if (dev != null)
            {
                dev.ChannelNum = newNode.ChNum;
                dev.Channels = newChannelNames;

                // When the enable value differs, the children are rebuilt from scratch: one fresh
                // node per enabled index below ChannelNum, in index order. The previous channel
                // nodes and their check states are dropped.
                if (newNode.EnableChannels != null && dev.ChannelEnable != newNode.EnableChannels)
                {
                    dev.ChannelEnable = newNode.EnableChannels;

                    Dictionary<uint,ChannelNode> channelDic = new Dictionary<uint, ChannelNode>();

                    for (uint i = 0; i < srcNode.ChannelNum; i++)
                    {
                        if (newNode.EnableChannels.ChannelEnable((int) i) || channelDic.ContainsKey(i))
                        {
                            channelDic.Add(i,new ChannelNode()
                            {
                                ChannelIndex = i,
                                NodeName = newChannelNames[i],
                                NodeId = srcNode.NodeId,
                                NodeType = CommonStructs.DeviceNodeType.Channel,
                                NodeIcon =
                                    "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png",
                                ParentNode = srcNode,
                            });
                        }
                    }
                    srcNode.ChildNodes.Clear();
                    srcNode.ChildNodes.AddRange(channelDic.Values.OrderBy(c=>c.ChannelIndex));
                }
            }

        }

        /// <summary>
        /// 修改设备的IO
        /// </summary>
        /// <param name="srcNode"></param>
        /// <param name="newNode"></param>
        private void DoDevIoChanged(VehicleNode srcNode, DevJsonModel newNode)
        {
            srcNode.IoNum = newNode.IoNum;
            srcNode.IoNames = newNode.IoNames.Split(',');
        }

        /// <summary>
        /// 修改设备的图标
        /// </summary>
        /// <param name="srcNode"></param>
        /// <param name="newNode"></param>
        private void DoDevIconChanged(VehicleNode srcNode, DevJsonModel newNode)
        {
            if (srcNode.DevIcon == newNode.DevIcon)
            {
                return;
            }

            srcNode.DevIcon = newNode.DevIcon;

            srcNode.NodeIcon = srcNode.IsOnline == 1
                ? $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{newNode.DevIcon}_online.bmp"
                : $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{newNode.DevIcon}_offline.bmp";

            //修改该车辆的图标
            _eventAggregator.GetEvent<RefreshVehicleIconEvent>().Publish(new RefreshVehicleIconEventParam()
            {
                Id = srcNode.Id,
                VehiIcon = srcNode.NodeIcon,
                VehiIconIndex = srcNode.DevIcon
            });
        }

        /// <summary>
        /// 修改设备的父节点
        /// </summary>
        /// <param name="srcNode"></param>
        /// <param name="newNode"></param>
        private void DoDevParentChanged(VehicleNode srcNode, DevJsonModel newNode)
        {
            if (srcNode.ParentNodeId == newNode.GroupId)
                return;

            if (srcNode.ParentNodeId == 0 &&
                VehicleGroups.OfType<DeviceGroupNode>().Count(g => g.Id == newNode.GroupId) == 0)
                return;

            srcNode.ParentNode.ChildNodes.Remove(srcNode);

            DeviceGroupNode group = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == newNode.GroupId)??_root;

            srcNode.ParentNodeId = group.Id;
            srcNode.ParentNode = group;
            group.ChildNodes.Add(srcNode);
        }

        /// <summary>
        /// 修改设备的名称
        /// </summary>
        /// <param name="srcNode"></param>
        /// <param name="newNode"></param>
        private void DoDevBaseInfoChanged(VehicleNode srcNode, DevJsonModel newNode)
        {
            srcNode.NodeName = newNode.PlateNo;
            srcNode.Sim = newNode.SimCard;
            srcNode.Company = newNode.Company;
        }

        /// <summary>
        ///     处理分组修改
        /// </summary>
        /// <param name="changeType"></param>
        /// <param name="group"></param>
        private void DoDevGroupChanged(int changeType, DevGroupJsonModel group)
        {
            if (changeType == CommonStructs.ChangeType.Add)
            {
                DoAddDevGroup(group);
                return;
            }

            if (changeType == CommonStructs.ChangeType.Edit)
            {
                DoEditDevGroup(group);
                return;
            }

            if (changeType == CommonStructs.ChangeType.Delete)
            {
                DoDelDevGroup(group);
                return;
            }
        }


        /// <summary>
        /// Detaches the group from its parent and from VehicleGroups. Its subgroups and vehicles
        /// leave the visible tree with it, but those vehicles remain in VehicleDevices and
        /// vehicleCache.
        /// </summary>
        private void DoDelDevGroup(DevGroupJsonModel group)
        {
            DeviceGroupNode groupNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.Id);

            if (groupNode == null)
                return;

            groupNode.ParentNode.ChildNodes.Remove(groupNode);

            VehicleGroups.Remove(groupNode);
        }


        /// <summary>
        /// Both the group and its new parent must be known group nodes. Otherwise the whole edit is
        /// ignored, including the rename. The group moves only when the parent id actually changes.
        /// </summary>
        private void DoEditDevGroup(DevGroupJsonModel group)
        {
            DeviceGroupNode groupNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.Id);

            if (groupNode == null)
                return;

            DeviceGroupNode parentNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.ParentId);

            if (parentNode == null)
                return;

            groupNode.NodeName = group.Name;

            if (groupNode.ParentNodeId != group.ParentId)
            {
                groupNode.ParentNodeId = group.ParentId;

                groupNode.ParentNode.ChildNodes.Remove(groupNode);
                groupNode.ParentNode = parentNode;
                parentNode.ChildNodes.Add(groupNode);
            }
        }

        /// <summary>
        /// Duplicate ids are ignored, and the parent group must already exist or the group is not
        /// added. Unlike a full load, there is no fallback to the root. ShowSelect is always true
        /// here, whatever IsSupportCheck is set to.
        /// </summary>
        private void DoAddDevGroup(DevGroupJsonModel group)
        {
            if (VehicleGroups.Exists(g => g.Id == group.Id))
                return;

            DeviceGroupNode parentNode = VehicleGroups.OfType<DeviceGroupNode>().FirstOrDefault(g => g.Id == group.ParentId);

            if (parentNode != null)
            {
                DeviceGroupNode groupNode = new DeviceGroupNode()
                {
                    NodeName = group.Name,
                    NodeId = group.Id.ToString(),
                    Id = group.Id,
                    ParentNodeId = group.ParentId,
                    ParentNode = parentNode,
                    NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/group.bmp",
                    ShowSelect = true
                };

                parentNode.ChildNodes.Add(groupNode);


                VehicleGroups.Add(groupNode);
            }
        }


        /// <summary>
        /// Finds the node by DevId. The channels are updated only when they are shown, and the icon
        /// is always checked.
        /// </summary>
        private void OnDevInfoChanged(GpsDevDevinfoModel newDevInfo)
        {
            VehicleNode node = VehicleDevices.FirstOrDefault(d => d.NodeId == newDevInfo.DevId);

            if (node == null)
                return;

            if (ShowChannels)
                UpdateChannels(node, newDevInfo);

            UpdateVehicleIcon(node, newDevInfo);
        }


        /// <summary>
        /// Does nothing if the icon index is unchanged or if the device or its status is missing.
        /// Otherwise it updates the icon index on both the node and the shared DeviceModel,
        /// recomputes the state icon, copies the peripheral protocol, and publishes
        /// UpdateVehicleIconEvent with the DeviceModel.
        /// </summary>
        private void UpdateVehicleIcon(VehicleNode srcNode, GpsDevDevinfoModel newNode)
        {
            if (srcNode.DevIcon == newNode.DevIcon)
            {
                return;
            }
            DeviceModel dev = DeviceManager.Instance.GetDevice(newNode.DevId);

            VehicleStateModel devState = DeviceManager.Instance.GetStatus(newNode.DevId);

            if (dev == null || devState == null) return;

            srcNode.DevIcon = newNode.DevIcon;

            dev.VehicleIcon = newNode.DevIcon;

            srcNode.NodeIcon = GetDevCurStateIcon(dev,devState);

            srcNode.PeripheralProtocol = newNode.PeripheralProtocol;

            _eventAggregator.GetEvent<UpdateVehicleIconEvent>().Publish(dev);

        }

        /// <summary>
        /// Chooses the image from the current state. Offline gives _offline. Online without at
        /// least three uiStatus entries gives _online, and a non-empty alarm text gives _alarm. An
        /// invalid GPS gives _parkaccon. With a valid GPS, bit 13 of uiStatus[0] decides whether
        /// the ACC test is used, and when it is clear the result is _online.
        /// </summary>
        private string GetDevCurStateIcon(DeviceModel dev, VehicleStateModel status)
        {
            var icon = "";
            //1、在线的车辆 采用状态判读，根据声光电状态 设置车辆的状态颜色
            if (dev.IOnline == 1)
            {
                if (status == null || status.uiStatus == null || status.uiStatus.Count() <= 2)
                {
                    icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_online.bmp";
                    return icon;

                }

                //告警状态
                string alarmInfo = DeviceAlarmManager.Instance.GetVehicleAlarmInfo(status, dev);
                //根据告警状态改变车辆状态
                if (!String.IsNullOrEmpty(alarmInfo))
                {
                    icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_alarm.bmp";
                }
                //已定位状态
                else if (CommonHelper.IsValidGps(status))
                {
                    // With bit 13 set, bit 1 decides bAccOn. Example: uiStatus[0] = 0x2000 has bit
                    // 13 set and bit 1 clear, which gives _stopaccoff. With bit 1 also set, a park
                    // time above GetParkingTime gives _stopaccon, and anything else gives _online.
                    if (((status.uiStatus[0] >> 13) & 1) == 1)
                    {
                        bool bAccOn = (status.uiStatus[0] >> 1 & 1) > 0;
                        if (!bAccOn)
                        {
                            icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_stopaccoff.bmp";
                        }
                        else
                        {
                            if (status.nParkTime > AppHelper.Instance.GetParkingTime())
                            {
                                icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_stopaccon.bmp";
                            }
                            else
                            {
                                icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_online.bmp";
                            }
                        }
                    }
                    else
                    {
                        icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_online.bmp";
                    }
                }
                //未定位
                else
                {
                    icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_parkaccon.bmp";
                }
            }
            //2、不在线的车辆
            else
            {
                //不在线状态
                icon = $"pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/{dev.VehicleIcon}_offline.bmp";
            }

            return icon;
        }

        /// <summary>
        /// Same shrink and grow rule as DoDevChannelChanged. Names are then applied by channel
        /// index, for indexes within the name list.
        /// </summary>
        private void UpdateChannels(VehicleNode srcNode, GpsDevDevinfoModel newNode)
        {
            // This path has no enable value, so channels are kept or added by count only and no
            // enabled-index rebuild happens.
            if (srcNode.ChannelNum != newNode.ChannelNum)
            {
                if (srcNode.ChannelNum > newNode.ChannelNum)
                {
                    List<ChannelNode> channelNodes = srcNode.ChildNodes.OfType<ChannelNode>()
                        .Select(d => d)
                        .Where(c => c.ChannelIndex + 1 <= newNode.ChannelNum).ToList();

                    srcNode.ChildNodes.Clear();

                    if (channelNodes.Any())
                        srcNode.ChildNodes.AddRange(channelNodes);
                }
                else
                {
                    for (int i = srcNode.ChannelNum; i < newNode.ChannelNum; i++)
                    {
                        srcNode.ChildNodes.Add(new ChannelNode()
                        {
                            ChannelIndex = (uint)i,
                            NodeName = CommonHelper.GetChannelName(newNode.ChannelNames, i),
                            NodeId = srcNode.NodeId,
                            NodeType = CommonStructs.DeviceNodeType.Channel,
                            NodeIcon = "pack://application:,,,/NewClientWpf.Resource;component/Resource/Img/Map/channel_1.png"
                        });
                    }
                }

                srcNode.ChannelNum = newNode.ChannelNum;
            }

            foreach (ChannelNode ch in srcNode.ChildNodes.OfType<ChannelNode>())
            {
                // Channels whose index has no name keep their old name. Example: with 3 names, the
                // channel with index 3 is left unchanged.
                if (ch.ChannelIndex >= newNode.ChannelNames.Length)
                    continue;
                ch.NodeName = newNode.ChannelNames[ch.ChannelIndex];
            }
        }

        #endregion
    }

}
