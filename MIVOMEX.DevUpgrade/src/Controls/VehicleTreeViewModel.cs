/*
 * View model for a WPF tree of device groups and vehicles, with optional channel children,
 * three-state check boxes and plate search. The constructor resolves services and builds commands;
 * the first LoadedCommand runs LoadDeviceTree as a task. That task reads devices and groups from
 * DeviceManager, builds nodes into vehicleCache and a local group map, links groups to parents and
 * vehicles to groups, then on the UI thread puts the root into Vehicles and fills VehicleDevices
 * and VehicleGroups. Check commands push state down to descendants and recompute ancestors through
 * DoSetParentCheckState. The flag properties must be set before loading, because the nodes are
 * built from them.
 */
using Prism.Commands;
using Prism.Events;
using MIVOMEX.DevUpgrade.Service;
using MIVOMEX.DevUpgrade.Utilities;
using MIVOMEX.Framework.Model;
using MIVOMEX.Framework.Utilities;
using log4net;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using MIVOMEX.DevUpgrade.CommonStructs;
using MIVOMEX.DevUpgrade.Extensions;
using MIVOMEX.DevUpgrade.Model;
using NodeBase = MIVOMEX.DevUpgrade.Model.NodeBase;

namespace MIVOMEX.DevUpgrade.Controls
{
    /// <summary>
    /// 树形设备选择控件
    /// </summary>
    public class VehicleTreeViewModel : ObservableBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public VehicleTreeViewModel()
        {
            // VehicleDevices starts as an empty list rather than null, so a search or
            // SelectedNodes read before the tree has loaded finds nothing instead of throwing.
            VehicleDevices = new List<TreeNodeViewModel>();
            Vehicles = new ObservableCollection<TreeNodeViewModel>();

            IsSupportSearch = true;
            InitIoc();
            InitCommand();
            IsJtDevOnly = false;
        }

        /// <summary>
        /// 初始化 Ioc
        /// </summary>
        private void InitIoc()
        {
            // Services come from the global ServiceLocator, so they must be registered before this
            // view model is constructed. _devManager is the source of every device and group in
            // LoadDeviceTree.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _devManager = ServiceLocator.Current.GetInstance<DeviceManager>();
            _logger = ServiceLocator.Current.GetInstance<ILog>();
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            // Each command routes to the private handler below. SearchVehicleCommand takes the
            // text to match against vehicle node names.
            SearchVehicleCommand = new DelegateCommand<string>(OnSearchVehicle);
            LoadedCommand = new DelegateCommand(OnLoaded);
            CheckedCommand = new DelegateCommand<TreeNodeViewModel>(OnChecked);
            UncheckedCommand = new DelegateCommand<TreeNodeViewModel>(OnUnchecked);
            NodeClickedCommand = new DelegateCommand<TreeNodeViewModel>(OnNodeClicked);
            VehicleNodeSelectedCommand = new DelegateCommand<TreeNodeViewModel>(OnVehicleNodeSelected);
            FuzzySearchCommand = new DelegateCommand<ItemSelectedEventArgs>(OnFuzzySearch);
        }

        /// <summary>
        /// 模糊搜索命令
        /// </summary>
        /// <param name="param"></param>
        private void OnFuzzySearch(ItemSelectedEventArgs param)
        {
            // A selection with no item passes a null name, which OnSearchVehicle ignores as empty.
            if(param==null)
                return;
            
            OnSearchVehicle(param.SelectedItem?.Name);
        }

        private void OnVehicleNodeSelected(TreeNodeViewModel node)
        {
            // Only nodes that carry a data tag are forwarded; the root has none, so selecting it
            // raises nothing. SelectNodeChangedCommand is supplied by the host and may be unset.
            if (node?.NodeTag == null)
                return;
            SelectNodeChangedCommand?.Execute(node?.NodeTag);
        }

        /// <summary>
        /// 节点取消选中命令实际调用方法
        /// </summary>
        /// <param name="node"></param>
        private void OnUnchecked(TreeNodeViewModel node)
        {
            // Unchecks the subtree below the node, then recomputes the boxes of its ancestors.
            if (node == null)
                return;

            // A channel node matches neither branch and goes straight to DoSetParentCheckState,
            // which has no case for the channel type.
            if (node.NodeType == NodeTypeEnum.Group || node.NodeType == NodeTypeEnum.Root)
            {
                // The node itself stays expanded while every descendant is collapsed and unchecked
                // in the loop below.
                node.IsExpanded = true;
                var allChildNodes = new List<TreeNodeViewModel>();
                //child nodes
                node.GetTotalNodes(allChildNodes);

                //check
                allChildNodes.ForEach(n =>
                {
                    n.IsExpanded = false;
                    n.IsChecked = false;
                    DoSetChannelCheckState(n, false);
                });
                allChildNodes = null;
            }
            else if (node.NodeType == NodeTypeEnum.Device)
                DoSetChannelCheckState(node, false);

            // Ancestors are recomputed only after all descendants are settled, because the parent
            // check reads the states of the siblings.
            DoSetParentCheckState(node, false);
        }

        /// <summary>
        /// 设置父节点的选中状态
        /// </summary>
        /// <param name="model"></param>
        private void DoSetParentCheckState(TreeNodeViewModel model, bool? nodeChecked)
        {
            // Recomputes ancestor boxes after a change. A parent becomes true or false when every
            // other child matches the new state, otherwise null (indeterminate), and the step then
            // repeats one level up. Example: a group holds vehicles A, B and C, and A and B are
            // checked; checking C finds both others true, so the group becomes true. Unchecking C
            // instead finds A and B not false, so the group becomes null. With no other children,
            // All over the empty set is true, so the parent simply follows the node.
            if (model.NodeType == NodeTypeEnum.Device)
            {
                //父节点类型必须是：Group/Root
                TreeNodeViewModel groupModel = model.ParentNode;
                if (groupModel == null)
                    return;
                var allGroupChildNodes = new List<TreeNodeViewModel>();
                // A device's siblings are all vehicles collected by GetTotalVehicles from its
                // group, not just its direct neighbours. The node itself is removed with Except.
                groupModel.GetTotalVehicles(allGroupChildNodes);

                var otherGroupChildNodes = allGroupChildNodes.Except(new List<TreeNodeViewModel> { model });
                //选中
                if (nodeChecked == true)
                {
                    bool? itemNodeChecked = otherGroupChildNodes.All(x => x.IsChecked == true) ? true : (bool?)null;
                    groupModel.IsChecked = itemNodeChecked;
                    DoSetParentCheckState(groupModel, itemNodeChecked); //递归寻找父节点并更新其选中状态
                }
                else if (nodeChecked == false)
                {
                    //取消选择
                    bool? itemNodeChecked = otherGroupChildNodes.All(x => x.IsChecked == false) ? false : (bool?)null;
                    groupModel.IsChecked = itemNodeChecked;
                    DoSetParentCheckState(groupModel, itemNodeChecked); //递归寻找父节点并更新其选中状态
                }
                else
                {
                    //如果线路孩子节点没有选择任何车辆，所有父节点都不选中
                    while (groupModel != null)
                    {
                        // A null state makes every ancestor up to the top indeterminate, with no
                        // per-level sibling check.
                        groupModel.IsChecked = null;
                        groupModel = groupModel.ParentNode;
                    }
                }
            }
            else if (model.NodeType == NodeTypeEnum.Group)
            {
                //父节点类型必须是：Group
                TreeNodeViewModel groupParentModel = model.ParentNode;
                if (groupParentModel == null)
                    return;

                //同级其他线路
                var otherGroupNodes = new List<TreeNodeViewModel>(groupParentModel.ChildNodes);
                otherGroupNodes.Remove(model);

                if (nodeChecked == null)
                {
                    //如果线路孩子节点没有选择任何车辆，所有父节点都不选中
                    while (groupParentModel != null)
                    {
                        groupParentModel.IsChecked = null;
                        groupParentModel = groupParentModel.ParentNode;
                    }
                }
                else if (nodeChecked == true)
                {
                    bool? itemNodeChecked = otherGroupNodes.All(x => x.IsChecked == true) ? true : (bool?)null;
                    groupParentModel.IsChecked = itemNodeChecked;
                    DoSetParentCheckState(groupParentModel, itemNodeChecked);
                }
                else
                {
                    bool? itemNodeChecked = otherGroupNodes.All(x => x.IsChecked == false) ? false : (bool?)null;
                    groupParentModel.IsChecked = itemNodeChecked;
                    DoSetParentCheckState(groupParentModel, itemNodeChecked);
                }
            }
            else if (model.NodeType == NodeTypeEnum.Root)
                return; //根节点不需要更新父节点状态
        }

        /// <summary>
        /// 节点被选中
        /// </summary>
        /// <param name="node"></param>
        private void OnNodeClicked(TreeNodeViewModel node)
        {
            // When the box arrives indeterminate it is forced to false and handled as an uncheck
            // of the whole subtree.
            if (node == null)
                return;

            if (node.IsChecked == null)
                node.IsChecked = false;

            if (node.IsChecked == true)
                OnChecked(node);
            else if (node.IsChecked == false)
                OnUnchecked(node);
        }

        /// <summary>
        /// 节点选中
        /// </summary>
        /// <param name="node"></param>
        private void OnChecked(TreeNodeViewModel node)
        {
            // Mirrors OnUnchecked. Every descendant and its channels is checked, but descendants
            // keep their expanded state.
            if (node == null)
                return;

            if (node.NodeType == NodeTypeEnum.Group || node.NodeType == NodeTypeEnum.Root)
            {
                node.IsExpanded = true;
                var allChildNodes = new List<TreeNodeViewModel>();
                node.GetTotalNodes(allChildNodes);

                //check
                allChildNodes.ForEach(n =>
                {
                    n.IsChecked = true;
                    DoSetChannelCheckState(n, true);
                });
                allChildNodes = null;
            }
            else if (node.NodeType == NodeTypeEnum.Device)
                DoSetChannelCheckState(node, true);

            DoSetParentCheckState(node, true);
        }

        /// <summary>
        /// 设置视频通道的选中状态
        /// </summary>
        /// <param name="dev"></param>
        private void DoSetChannelCheckState(TreeNodeViewModel dev,bool state)
        {
            // Does nothing unless channels are shown and checking is enabled. When called on a
            // group from the descendant loops, it sets that group's direct children, which the
            // loop sets as well.
            if (!ShowChannels || !IsSupportCheck)
                return;

            var channles = dev.ChildNodes;
            // ChildNodes is copied with ToList before the loop, and a null list is skipped.
            channles?.ToList().ForEach(c => c.IsChecked = state);
        }

        /// <summary>
        /// 视图加载命令实际调用方法
        /// </summary>
        private void OnLoaded()
        {
            // Loaded can be raised more than once for the same view. The flag is set before the
            // load starts, so only the first call builds the tree.
            if (_hasLoaded)
                return;
            _hasLoaded = true;

            IsBusy = true;
           StartLoadVehicles();
        }

        /// <summary>
        /// 开始加载树
        /// </summary>
        private void StartLoadVehicles()
        {
            // The collections are cleared on the calling thread before LoadDeviceTree is queued as
            // a task. The built tree comes back through the dispatcher.
            IsBusy = true;
            Vehicles.Clear();
            VehicleDevices?.Clear();
            Task.Factory.StartNew(LoadDeviceTree);
        }

        /// <summary>
        /// 加载设备树
        /// </summary>
        private void LoadDeviceTree()
        {
            // Local map from group id to group node. It later also holds the root at key 0.
            Dictionary<int, TreeNodeViewModel> groupCache = new Dictionary<int, TreeNodeViewModel>();
            //车辆
            _devManager.GetAllDevice().OrderByDescending(d => d.Online).ThenBy(device => device.Name).ToList()
                .ForEach(vehicle =>
                {
                    //过滤
                    if (vehicle.NodeType == FilterDevType)
                        return;

                    // Only the first device with a given Id gets a node. A device rejected by the
                    // filters below is never cached, so a later entry with the same Id can still
                    // be added.
                    if (!vehicleCache.ContainsKey(vehicle.Id))
                    {
                        //设备节点
                        TreeNodeViewModel devNode = new TreeNodeViewModel
                        {
                            NodeId = vehicle.Id,
                            NodeName = vehicle.Name,
                            NodeIcon = GetVehicleNodeIcon(vehicle),
                            NodeType = NodeTypeEnum.Device,
                            ShowSelect = IsSupportCheck,
                            IsExpanded = ExpandAll,
                            IsChecked = CheckAll,
                            NodeTag = vehicle
                        };

                        //视频通道
                        if (ShowChannels)
                        {
                            // Channel nodes reuse the device's Id as NodeId and keep the channel
                            // object as NodeTag. They start with no check state of their own.
                            foreach (NodeBase channel in vehicle.ChildNodes)
                            {
                                TreeNodeViewModel channelNode = new TreeNodeViewModel
                                {
                                    NodeId = vehicle.Id,
                                    NodeName = channel.Name,
                                    NodeIcon = channel.NodeIcon,
                                    NodeType = channel.NodeType,
                                    ShowSelect = IsSupportCheck,
                                    NodeTag = channel,
                                    ParentNode = devNode
                                };
                                devNode.ChildNodes.Add(channelNode);
                            }
                        }

                        // A device is cached only if it passes both filters: a JT device when
                        // IsJtDevOnly is set, and Online equal to 1 when IsOnlyShowOnline is set.
                        // Uncached devices appear nowhere, not even in VehicleDevices or search.
                        if (IsJtDevOnly)
                        {
                            if (vehicle.IsJtDev())
                            {
                                if (!IsOnlyShowOnline)
                                    vehicleCache.Add(vehicle.Id, devNode);
                                else if (vehicle.Online == 1)
                                {
                                    vehicleCache.Add(vehicle.Id, devNode);
                                }
                            }
                        }
                        else
                        {
                            if (!IsOnlyShowOnline)
                                vehicleCache.Add(vehicle.Id, devNode);
                            else if (vehicle.Online == 1)
                            {
                                vehicleCache.Add(vehicle.Id, devNode);
                            }
                        }
                    }
                });

            //分组
            _devManager.GetAllGroup().ForEach(group =>
            {
                //分组节点
                if (!groupCache.ContainsKey(group.Id))
                    groupCache.Add(group.Id,
                        new TreeNodeViewModel
                        {
                            NodeId = group.Id,
                            NodeName = group.Name,
                            NodeIcon = ImgSourcePath.Group,
                            NodeType = NodeTypeEnum.Group,
                            ShowSelect = IsSupportCheck,
                            IsExpanded = ExpandAll,
                            IsChecked = CheckAll,
                            NodeTag = group
                        });
            });

            // The root has NodeId 0 and no NodeTag, and it is always expanded.
            _root = new TreeNodeViewModel
            {
                NodeId = 0,
                NodeName = ResourceHelper.FindKey("RootDeviceNode"),
                NodeIcon = ImgSourcePath.Root,
                NodeType = NodeTypeEnum.Root,
                IsExpanded = true,
                ShowSelect = IsSupportCheck,
                IsChecked = CheckAll
            };

            // Key 0 is taken by the root, which replaces any group with id 0 here.
            groupCache[0] = _root;

            // Second pass: groups are linked in name order, so siblings are appended
            // alphabetically. A group missing from groupCache is passed over.
            _devManager.GetAllGroup().OrderBy(g => g.Name).ToList().ForEach(g =>
          {
              TreeNodeViewModel groupNode;
              if (groupCache.TryGetValue(g.Id, out groupNode))
              {
                  // Id 0 is the root's key, and a group naming itself as parent cannot be linked.
                  // Both cases are only logged, so a self-parented group stays in groupCache with
                  // no parent.
                  if (g.Id != 0 && g.Id !=g.ParentId)
                  {
                      TreeNodeViewModel parentGroupNode;
                      // A parent id of 0 resolves to the root through groupCache[0], so top-level
                      // groups hang under it.
                      if (groupCache.TryGetValue(g.ParentId, out parentGroupNode))
                      {
                          parentGroupNode.ChildNodes.Add(groupNode);
                          groupNode.ParentNode = parentGroupNode;
                      }
                      else
                      {
                          //父节点不存在，则添加到根节点
                          groupNode.ParentNode = _root;
                          _root.ChildNodes.Add(groupNode);
                      }
                  }
                  else
                  {
                      CommonHelper.LogDebug(string.Format("an loop exists between groups: group name({0}),group id({1}),group parent id({2})",g.Name,g.Id,g.ParentId));
                  }
              }
          });

            // Each vehicle lands under the root when its group id is 0, under its own group when
            // that group node exists, and under the root otherwise; a plate in LsHideVehicle is
            // skipped in every branch, so it stays in vehicleCache but gets no parent, and it is
            // unchecked when the tree is handed over, as it cannot be unchecked in the tree.
            foreach (DevNode node in vehicleCache.Values.Select(v => v.NodeTag).OfType<DevNode>().ToList())
            {
                //根目录
                if (node.GroupId == 0 && vehicleCache.ContainsKey(node.Id))
                {
                    //过滤指定车辆
                    if (LsHideVehicle != null && LsHideVehicle.Count > 0 && LsHideVehicle.Contains(node.DevId))
                    {
                        // Hidden vehicles are matched by DevId, while the caches are keyed by Id.
                        continue;
                    }

                    // groupCache[0] is the root node set above.
                    groupCache[0].ChildNodes.Add(vehicleCache[node.Id]);
                    vehicleCache[node.Id].ParentNode = groupCache[0];
                }
                //分组目录
                else if (vehicleCache.ContainsKey(node.Id) && groupCache.ContainsKey(node.GroupId))
                {
                    //过滤指定车辆
                    if (LsHideVehicle != null && LsHideVehicle.Count > 0 && LsHideVehicle.Contains(node.DevId))
                    {
                        continue;
                    }
                    groupCache[node.GroupId].ChildNodes.Add(vehicleCache[node.Id]);
                    vehicleCache[node.Id].ParentNode = groupCache[node.GroupId];
                }
                else
                {
                    //没有分组的车：加到根节点
                    if (vehicleCache.ContainsKey(node.Id))
                    {
                        //过滤指定车辆
                        if (LsHideVehicle != null && LsHideVehicle.Count > 0 && LsHideVehicle.Contains(node.DevId))
                        {
                            continue;
                        }

                        groupCache[0].ChildNodes.Add(vehicleCache[node.Id]);
                        vehicleCache[node.Id].ParentNode = groupCache[0];
                    }
                }
            };

            // The root is the only node of Root type in groupCache, so Vehicles receives that
            // single top node.
            var groups = groupCache.Values.Where(p => p.NodeType == NodeTypeEnum.Root).ToList();

            // The bound collections and lists are replaced on the UI thread, because Vehicles is
            // an ObservableCollection watched by the tree view.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                groups.ForEach(g => Vehicles.Add(g));

                VehicleDevices = new List<TreeNodeViewModel>(vehicleCache.Values);
                VehicleDevices.Where(v => v.ParentNode == null).ToList().ForEach(v => v.IsChecked = false);

                // VehicleGroups also holds the root and any group that could not be linked.
                VehicleGroups = new List<TreeNodeViewModel>(groupCache.Values);
                //synchron with source bind items

                if(SearchCombox?.Vehicles?.Count>0)
                {
                    // Runs from the end backwards, so RemoveAt never shifts an index still to be
                    // visited. With three items, indexes 2, 1 and 0 are checked in turn.
                    for (int i = SearchCombox.Vehicles.Count-1; i >=0 ; i--)
                    {
                        if (LsHideVehicle != null && LsHideVehicle.Contains(SearchCombox.Vehicles[i].DevId))
                        {
                            SearchCombox.Vehicles.RemoveAt(i);
                        }
                    }
                }
            });

            // The default selection is searched half a second later on the UI thread. It is
            // matched against node names by OnSearchVehicle.
            if (!string.IsNullOrEmpty(DefSelectDev))
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(500);
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        OnSearchVehicle(DefSelectDev);
                    });
                });
            }
        }

        /// <summary>
        /// 获取车辆图标地址
        /// </summary>
        /// <param name="dev"></param>
        /// <returns></returns>
        private string GetVehicleNodeIcon(DevNode dev)
        {
            // Builds a pack URI from DevIcon, with _online only when Online is 1 and _offline for
            // any other value. Example: DevIcon "bus" online gives .../Map/bus_online.bmp.
            var path = $"pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/{dev.DevIcon}_offline.bmp";
            if (dev.Online == 1)
            {
                path = $"pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/{dev.DevIcon}_online.bmp";
            }
            return path;
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="vehicleNo"></param>
        private void OnSearchVehicle(string vehicleNo)
        {
            // Finds the first vehicle whose node name equals the text exactly, expands and selects
            // it in the tree control through its parent chain, then checks it.
            if (!IsSupportSearch)
                return;
            if (string.IsNullOrEmpty(vehicleNo))
                return;
            TreeNodeViewModel v = VehicleDevices.FirstOrDefault(p => p.NodeName == vehicleNo);
            if (v == null)
                return;
            //添加父节点
            var parentNodes = new List<TreeNodeViewModel>();
            // The chain starts at the vehicle's parent. A hidden vehicle has none.
            TreeViewHelper.GetParentNode(v.ParentNode, parentNodes);
            //选中
            TreeViewHelper.SelectItem(tree, v, parentNodes);
            // IsChecked is set directly, not through OnChecked, so its channels and ancestor boxes
            // keep their previous states.
            v.IsChecked = true;
        }

        #region properties
        /// <summary>
        /// 搜索下拉框控件
        /// </summary>
        public VehicleSearchCombox SearchCombox { get; set; }

        /// <summary>
        /// 隐藏车辆列表
        /// </summary>
        public List<string> LsHideVehicle { get; set; }

        /// <summary>
        /// 是否过滤节点只显示JT806终端
        /// </summary>
        public bool IsJtDevOnly { get; set; }

        /// <summary>
        /// 是否支持选中
        /// </summary>
        public bool IsSupportCheck { get; set; }
        /// <summary>
        /// 是否支持搜索
        /// </summary>
        public bool IsSupportSearch { get; set; }
        /// <summary>
        /// B到S模式下，设备是否显示通道节点
        /// </summary>
        public bool ShowChannels { get; set; }
        /// <summary>
        /// 同时选择设备和通道
        /// </summary>
        public bool SelectBothDeviceAndChannel { get; set; }
        /// <summary>
        /// 只选择通道
        /// </summary>
        public bool SelectChannelsOnly { get; set; }
        /// <summary>
        /// 是否展开所有节点
        /// </summary>
        public bool ExpandAll { get; set; }
        /// <summary>
        /// 是否选中所有显示节点
        /// </summary>
        public bool CheckAll { get; set; }
        /// <summary>
        /// 过滤车辆类型
        /// </summary>
        public int FilterDevType { get; set; }
        /// <summary>
        /// 需要自动选中设备编号
        /// </summary>
        public string DefSelectDev { get; set; }
        /// <summary>
        /// 所有被选中节点
        /// </summary>
        public List<TreeNodeViewModel> SelectedNodes => IsSupportCheck ? GetCheckedNodes() : GetSelectedNode();

        /// <summary>
        /// 是否只显示在线设备
        /// </summary>
        public bool IsOnlyShowOnline
        {
            // Read by LoadDeviceTree while building nodes. The setter raises a change and mirrors
            // the value into the combo box index as 1 or 0.
            get { return _isOnlyShowOnline; }
            set
            {
                Set(() => IsOnlyShowOnline, ref _isOnlyShowOnline, value);
                ComboxShowOnlyOnline = IsOnlyShowOnline ? 1 : 0;
            }
        }

        /// <summary>
        /// 当前选中的项 显示全部或显示在线 仅绑定类型
        /// </summary>
        public int ComboxShowOnlyOnline
        {
            // Index for the combo box, 1 for online only and 0 for all. Setting it does not write
            // back to IsOnlyShowOnline.
            get { return _comboxShowOnlyOnline; }
            set { Set(() => ComboxShowOnlyOnline, ref _comboxShowOnlyOnline, value); }
        }

        /// <summary>
        /// 是否忙碌
        /// </summary>
        public bool IsBusy
        {
            // Raises PropertyChanged only when the value really changes.
            get { return _isBusy; }
            set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsBusy"));
                }
            }
        }

        /// <summary>
        /// 车辆树
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> Vehicles
        {
            // Holds the single root node after loading, and is cleared before each load.
            get { return _Vehicles; }
            set { Set(() => Vehicles, ref _Vehicles, value); }
        }

        /// <summary>
        /// 所有终端
        /// </summary>
        public List<TreeNodeViewModel> VehicleDevices { get; set; }

        /// <summary>
        /// 节点选择命令
        /// </summary>
        public ICommand VehicleNodeSelectedCommand { get; private set; }

        /// <summary>
        /// 车辆节点切换事件，返回选中节点的数据
        /// </summary>
        public ICommand SelectNodeChangedCommand { get; set; }

        /// <summary>
        /// 模糊搜索命令
        /// </summary>
        public ICommand FuzzySearchCommand { get; private set; }
        /// <summary>
        /// 搜索车辆命令
        /// </summary>
        public ICommand SearchVehicleCommand { get; private set; }

        /// <summary>
        /// 加载命令
        /// </summary>
        public ICommand LoadedCommand { get; private set; }

        /// <summary>
        /// 释放命令
        /// </summary>
        public ICommand UnloadedCommand { get; private set; }
        /// <summary>
        /// 节点被选中命令
        /// </summary>
        public ICommand CheckedCommand { get; private set; }
        /// <summary>
        /// 节点取消选中命令
        /// </summary>
        public ICommand UncheckedCommand { get; private set; }
        /// <summary>
        /// 节点被点击命令
        /// </summary>
        public ICommand NodeClickedCommand { get; private set; }

        /// <summary>
        /// 所有线路组
        /// </summary>
        public List<TreeNodeViewModel> VehicleGroups { get; set; }

        /// <summary>
        /// 树形控件
        /// </summary>
        public System.Windows.Controls.TreeView tree { get; set; }
        #endregion
        #region private fields
        private bool _isOnlyShowOnline;
        private int _comboxShowOnlyOnline;
        private bool _isBusy;
        private ObservableCollection<TreeNodeViewModel> _Vehicles;
        private IEventAggregator _eventAggregator;
        private DeviceManager _devManager;
        private ILog _logger;
        /// <summary>
        /// Volatile, so the guard in OnLoaded reads the latest value across threads.
        /// </summary>
        private volatile bool _hasLoaded;
        private TreeNodeViewModel _root;
        /// <summary>
        /// Device nodes keyed by device Id. LoadDeviceTree fills it, and its values become
        /// VehicleDevices.
        /// </summary>
        private readonly Dictionary<int, TreeNodeViewModel> vehicleCache = new Dictionary<int, TreeNodeViewModel>();
        #endregion

        #region 设备节点加载和选择
        /// <summary>
        /// 获取勾选的车辆和通道（IsSupportCheck起作用时使用）
        /// </summary>
        /// <returns></returns>
        private List<TreeNodeViewModel> GetCheckedNodes()
        {
            // Gathers devices whose box is exactly true, then every checked channel under each
            // device. Indeterminate devices are left out.
            var checkedNodes = new List<TreeNodeViewModel>();
            checkedNodes.AddRange(VehicleDevices.Where(v => v.IsChecked == true));

            VehicleDevices.ForEach(d =>
            {
                var selChannels = d.ChildNodes.Where(c => c.IsChecked == true);
                // A Where result is not an IList, so it is turned into a list here.
                IList<TreeNodeViewModel> nodes =  selChannels as IList<TreeNodeViewModel> ?? selChannels.ToList();
                if (nodes.Any())
                    checkedNodes.AddRange(nodes);
            });

            return checkedNodes;
        }
        /// <summary>
        /// 获取通过命令选中的车辆（IsSupportCheck不起作用时使用）
        /// </summary>
        /// <returns></returns>
        private List<TreeNodeViewModel> GetSelectedNode()
        {
            // Uses the tree's selection flag instead of check boxes. Channels are collected from
            // every device's children; without ShowChannels those lists are empty.
            var vehicles = new List<TreeNodeViewModel>(VehicleDevices.Where(d => d.IsSelected));

            var channels = new List<TreeNodeViewModel>(VehicleDevices.SelectMany(v => v.ChildNodes, (v, f) => new { v, f }).Where(t => t.f.IsSelected).Select(t => t.f));

            //判断可选通道和车辆
            if (ShowChannels)
            {
                // With channels shown, the result is devices plus channels when
                // SelectBothDeviceAndChannel is set, otherwise channels alone. SelectChannelsOnly
                // is not read here.
                if (SelectBothDeviceAndChannel)
                    vehicles.AddRange(channels);
                else
                    return channels;
            }
            return vehicles;
        }

        #endregion

    }
}
