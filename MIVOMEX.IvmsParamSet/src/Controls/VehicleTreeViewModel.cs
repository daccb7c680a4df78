/*
 * Builds and drives a WPF vehicle tree. On the first Loaded command it reads all devices and
 * groups from DeviceManager on a background task, filters them, nests vehicles under groups
 * beneath a single root node, and then publishes the result to Vehicles and the lookup lists on
 * the UI thread. Check commands keep a tri-state IsChecked in step across the tree, pushing a
 * state down to descendants and channels and rolling it up through ancestors. Search commands find
 * a vehicle by exact name in VehicleDevices, reveal it in the bound TreeView and check it. Options
 * such as ShowChannels, FilterDevType and LsHideVehicle shape the tree only if they are set before
 * the view loads, because they are read while the tree is built.
 */
using MIVOMEX.Entity.Device;
using MIVOMEX.Framework.Model;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using MIVOMEX.ParamSet.Extension;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.ParamSet.Utilities;
using MIVOMEX.ParamSet.ViewModel;
using CommonServiceLocator;
using MIVOMEX.Framework.Utilities;

namespace MIVOMEX.ParamSet.Controls
{
    public class VehicleTreeViewModel : ObservableBase
    {
        private bool _isOnlyShowOnline;
        private int _comboxShowOnlyOnline;
        private bool _isBusy;
        private ObservableCollection<TreeNodeViewModel> _Vehicles;
        /// <summary>
        /// Vehicle nodes keyed by device Id; a device whose Id is already present is not rebuilt on
        /// a later load.
        /// </summary>
        private readonly Dictionary<int, TreeNodeViewModel> vehicleCache = new Dictionary<int, TreeNodeViewModel>();
        private IEventAggregator _eventAggregator;
        private DeviceManager _devManager;
        private ILog _logger;
        /// <summary>
        /// Read by OnLoaded to let the load run at most once per instance.
        /// </summary>
        private volatile bool _hasLoaded;
        /// <summary>
        /// The synthetic top node; the only node of type NODE_ROOTDIR, so it becomes the single
        /// entry in Vehicles.
        /// </summary>
        private TreeNodeViewModel _root;
        public VehicleSearchCombox SearchCombox { set; get; }
        /// <summary>
        /// Matched against DevNode.DevId, not Id; vehicles listed here get a node but no parent, so
        /// they stay out of the tree.
        /// </summary>
        public List<string> LsHideVehicle { set; get; }
        public bool IsJtDevOnly { set; get; }
        public bool IsSupportCheck { set; get; }
        public bool IsSupportSearch { set; get; }
        public bool ShowChannels { set; get; }
        public bool SelectBothDeviceAndChannel { set; get; }
        public bool SelectChannelsOnly { set; get; }
        public bool ExpandAll { set; get; }
        public bool CheckAll { set; get; }
        public int FilterDevType { set; get; }
        public string DefSelectDev { set; get; }

        /// <summary>
        /// With checkboxes, selection means checked vehicles and channels; otherwise it means the
        /// TreeView's selected items.
        /// </summary>
        public List<TreeNodeViewModel> SelectedNodes => IsSupportCheck ? GetCheckedNodes() : GetSelectedNode();

        public bool IsOnlyShowOnline
        {
            set
            {
                Set(() => IsOnlyShowOnline, ref _isOnlyShowOnline, value);
                // Mirrors the flag as a combo box index, 1 for online only and 0 for all; setting
                // ComboxShowOnlyOnline directly does not change this flag.
                ComboxShowOnlyOnline = IsOnlyShowOnline ? 1 : 0;
            }
            get => _isOnlyShowOnline;
        }

        public int ComboxShowOnlyOnline
        {
            set => Set(() => ComboxShowOnlyOnline, ref _comboxShowOnlyOnline, value);
            get => _comboxShowOnlyOnline;
        }

        /// <summary>
        /// 表示View是否忙碌
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // Raises PropertyChanged only on a real change, so repeated sets to the same value
                // cost nothing.
                if (_isBusy != value)
                {
                    _isBusy = value;
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("IsBusy"));
                }
            }
        }

        public ObservableCollection<TreeNodeViewModel> Vehicles
        {
            get => _Vehicles;
            set => Set(() => Vehicles, ref _Vehicles, value);
        }

        public List<TreeNodeViewModel> VehicleDevices { set; get; }
        public ICommand VehicleNodeSelectedCommand { private set; get; }
        public ICommand SelectNodeChangedCommand { set; get; }
        public ICommand FuzzySearchCommand { private set; get; }
        public ICommand SearchVehicleCommand { private set; get; }
        public ICommand LoadedCommand { private set; get; }
        public ICommand UnloadedCommand { private set; get; }
        public ICommand CheckedCommand { private set; get; }
        public ICommand UncheckedCommand { private set; get; }
        public ICommand NodeClickedCommand { private set; get; }
        public TreeView tree { get; set; }

        public List<TreeNodeViewModel> VehicleGroups { set; get; }

        public VehicleTreeViewModel()
        {
            VehicleDevices = new List<TreeNodeViewModel>();
            Vehicles = new ObservableCollection<TreeNodeViewModel>();
            IsSupportSearch = true;
            // Services must come first: commands and the later load use the DeviceManager resolved
            // here, so the service locator has to be configured before this constructor runs.
            InitIoc();
            InitCommand();
            IsJtDevOnly = false;
        }

        /// <summary>
        /// 获取所有被选中的Checkbox，并返回
        /// </summary>
        /// <returns></returns>
        private List<TreeNodeViewModel> GetCheckedNodes()
        {
            var checkedNodes = new List<TreeNodeViewModel>();
            // Only fully checked vehicles count; a vehicle whose IsChecked is null (partly
            // checked) is left out, and group nodes are never returned.
            checkedNodes.AddRange(VehicleDevices.Where(v => v.IsChecked == true));
            VehicleDevices.ForEach(d =>
            {
                // Channel children exist only when the tree was built with ShowChannels, so
                // without it this adds nothing.
                var checkedChannels = d.ChildNodes.Where(c => c.IsChecked == true);
                IList<TreeNodeViewModel> list = checkedChannels as IList<TreeNodeViewModel> ?? checkedChannels.ToList();
                if (list.Any())//通道表
                {
                    checkedNodes.AddRange(list);
                }
            });

            return checkedNodes;
        }

        private List<TreeNodeViewModel> GetSelectedNode()
        {
            var selectedNode = new List<TreeNodeViewModel>(VehicleDevices.Where(d => d.IsSelected));

            var selectedChannel = new List<TreeNodeViewModel>(from v in VehicleDevices
                                                              from f in v.ChildNodes
                                                              where f.IsSelected
                                                              select f);

            // Without channel nodes only vehicles can be selected; otherwise
            // SelectBothDeviceAndChannel returns vehicles followed by channels, and its absence
            // returns channels alone.
            if (!ShowChannels) return selectedNode;

            if (SelectBothDeviceAndChannel)
            {
                selectedNode.AddRange(selectedChannel);
            }
            else
            {
                return selectedChannel;
            }

            return selectedNode;
        }

        // 在后台线程执行此方法读取设备数据
        private void LoadDeviceTree()
        {
            // Group nodes keyed by group Id; local to one load, unlike vehicleCache.
            var groupCache = new Dictionary<int, TreeNodeViewModel>();
            //读取并构建车辆信息，将在线车辆排在前面
            _devManager.GetAllDevice().OrderByDescending(d => d.Online).ThenBy(device => device.Name).ToList().ForEach(vehicle =>
            {
                // Devices whose NodeType equals FilterDevType are dropped before any node is made.
                if (vehicle.NodeType == FilterDevType)
                {
                    return;
                }

                if (!vehicleCache.ContainsKey(vehicle.Id))
                {
                    var vNode = new TreeNodeViewModel
                    {
                        NodeId = vehicle.Id,
                        NodeName = vehicle.Name,
                        NodeIcon = GetVehicleNodeIcon(vehicle),
                        NodeType = (int)NODETYPE.NODE_VEHICLE,
                        ShowSelect = IsSupportCheck,
                        IsExpanded = ExpandAll,
                        IsChecked = CheckAll,
                        NodeTag = vehicle
                    };

                    if (ShowChannels)
                    {
                        foreach (NodeBase node in vehicle.ChildNodes)
                        {
                            // Channel nodes reuse the vehicle's Id as their NodeId, so NodeId
                            // alone does not tell a channel from its vehicle.
                            var channel = new TreeNodeViewModel
                            {
                                NodeId = vehicle.Id,
                                NodeName = node.Name,
                                NodeIcon = node.NodeIcon,
                                NodeType = node.NodeType,
                                ShowSelect = IsSupportCheck,
                                NodeTag = node,
                                ParentNode = vNode
                            };
                            vNode.ChildNodes.Add(channel);
                        }
                    }
                    // The JT filter and the online filter combine: a device is cached only if it
                    // passes both enabled filters, and an online device means Online == 1. Devices
                    // rejected here get no node at all, unlike hidden ones.
                    if (IsJtDevOnly)
                    {
                        if (vehicle.IsJtDev())
                        {
                            if (!IsOnlyShowOnline)
                            {
                                vehicleCache.Add(vehicle.Id, vNode);
                            }
                            else if (vehicle.Online == 1)
                            {
                                vehicleCache.Add(vehicle.Id, vNode);
                            }
                        }
                    }
                    else
                    {
                        if (!IsOnlyShowOnline)
                        {
                            vehicleCache.Add(vehicle.Id, vNode);
                        }
                        else if (vehicle.Online == 1)
                        {
                            vehicleCache.Add(vehicle.Id, vNode);
                        }
                    }
                }
            });

            //根据组信息，构建组视图
            _devManager.GetAllGroup().ForEach(@group =>
            {
                // A repeated group Id keeps the first node built for it.
                if (!groupCache.ContainsKey(group.Id))
                {
                    groupCache.Add(group.Id, new TreeNodeViewModel
                    {
                        NodeId = group.Id,
                        NodeName = group.Name,
                        NodeIcon = @"pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/group.bmp",
                        NodeType = (int)NODETYPE.NODE_GROUP,
                        ShowSelect = IsSupportCheck,
                        IsExpanded = ExpandAll,
                        IsChecked = CheckAll,
                        NodeTag = group
                    });
                }
            });

            //创建根目录
            _root = new TreeNodeViewModel
            {
                NodeId = 0,
                NodeName = ResourceHelper.FindKey("RootDeviceNode"),
                NodeIcon = @"pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/root.bmp",
                NodeType = (int)NODETYPE.NODE_ROOTDIR,
                IsExpanded = true,
                ShowSelect = IsSupportCheck,
                IsChecked = CheckAll
            };
            // Id 0 is reserved for the root, which replaces a group whose own id is 0.
            groupCache[0] = _root;
            //生成组树型结构
            _devManager.GetAllGroup().OrderBy(g => g.Name).ToList().ForEach(g =>
             {
                 if (groupCache.TryGetValue(g.Id, out TreeNodeViewModel model))
                 {
                     // A group that is its own parent, or has Id 0 (the root's slot), is only
                     // logged and stays unattached.
                     if (g.Id != 0 && g.Id != g.ParentId)
                     {
                         // A parent Id with no matching group makes the group a top-level child of
                         // the root.
                         if (groupCache.TryGetValue(g.ParentId, out TreeNodeViewModel parent))
                         {
                             parent.ChildNodes.Add(model);
                             model.ParentNode = parent;
                         }
                         else//组织树的顶级组
                         {
                             model.ParentNode = _root;
                             _root.ChildNodes.Add(model);
                         }
                     }
                     else
                     {
                         CommonHelper.LogDebug($"an loop exists between groups: group name({g.Name}),group id({g.Id}),group parent id({g.ParentId})");
                     }
                 }
             });

            //将车辆节点放与组下面
            foreach (DevNode dev in vehicleCache.Values.Select(v => v.NodeTag).OfType<DevNode>().ToList())
            {
                // Three placements: GroupId 0 goes under the root, a known GroupId goes under that
                // group, and an unknown GroupId also falls back to the root. In each case a DevId
                // in LsHideVehicle leaves the vehicle without a parent.
                if (dev.GroupId == 0 && vehicleCache.ContainsKey(dev.Id))
                {
                    if (LsHideVehicle == null
                        || LsHideVehicle.Count <= 0
                        || !LsHideVehicle.Contains(dev.DevId))
                    {
                        groupCache[0].ChildNodes.Add(vehicleCache[dev.Id]);
                        vehicleCache[dev.Id].ParentNode = groupCache[0];
                    }
                }
                else if (vehicleCache.ContainsKey(dev.Id) && groupCache.ContainsKey(dev.GroupId))
                {

                    if (LsHideVehicle == null
                        || LsHideVehicle.Count <= 0
                        || !LsHideVehicle.Contains(dev.DevId))
                    {
                        groupCache[dev.GroupId].ChildNodes.Add(vehicleCache[dev.Id]);
                        vehicleCache[dev.Id].ParentNode = groupCache[dev.GroupId];
                    }
                }
                else if (vehicleCache.ContainsKey(dev.Id))//未找到组
                {
                    //就放在root下面
                    if (LsHideVehicle == null
                        || LsHideVehicle.Count <= 0
                        || !LsHideVehicle.Contains(dev.DevId))
                    {
                        groupCache[0].ChildNodes.Add(vehicleCache[dev.Id]);
                        vehicleCache[dev.Id].ParentNode = groupCache[0];
                    }
                }
            }

            // Only the root has type NODE_ROOTDIR, so this list holds exactly one node, which
            // carries the whole tree through its children.
            var groups = groupCache.Values.Where(p => p.NodeType == (int)NODETYPE.NODE_ROOTDIR).ToList();
            // Vehicles and the search combo are bound collections, so they are changed on the UI
            // thread; the tree itself was built off it.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                IsBusy = false;
                groups.ForEach(g => Vehicles.Add(g));
                // VehicleDevices includes hidden vehicles too, so search can still reach nodes
                // that are not in the tree; they are unchecked, as they cannot be unchecked there.
                VehicleDevices = new List<TreeNodeViewModel>(vehicleCache.Values);
                VehicleDevices.Where(v => v.ParentNode == null).ToList().ForEach(v => v.IsChecked = false);
                // Includes the root as well as every group, attached or not.
                VehicleGroups = new List<TreeNodeViewModel>(groupCache.Values);
                if (SearchCombox != null)
                {
                    if (SearchCombox.Vehicles?.Count > 0)
                    {
                        // Walks backwards so RemoveAt does not shift the items not yet visited.
                        for (var i = SearchCombox.Vehicles.Count - 1; i >= 0; i--)
                        {
                            if (LsHideVehicle != null && LsHideVehicle.Contains(SearchCombox.Vehicles[i].DevId))
                            {
                                SearchCombox.Vehicles.RemoveAt(i);
                            }
                        }
                    }
                }
            });

            // The default selection is queued at least 500 ms after the UI update above was
            // queued, so by the time it runs VehicleDevices and the tree are already filled.
            if (!string.IsNullOrEmpty(DefSelectDev))
            {
                Task.Factory.StartNew(() =>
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
        /// 获取车辆节点的图标路径
        /// </summary>
        private string GetVehicleNodeIcon(DevNode dev)
        {
            // Any Online value other than 1 keeps the offline icon; for DevIcon "x" the online
            // path ends in x_online.bmp and the offline one in x_offline.bmp.
            var icon = $@"pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/{dev.DevIcon}_offline.bmp";//离线
            if (dev.Online == 1)//在线
            {
                icon = $@"pack://application:,,,/MIVOMEX.Style;component/Resource/Img/Map/{dev.DevIcon}_online.bmp";
            }
            return icon;
        }

        #region Private Helpers
        private void InitIoc()
        {
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _devManager = ServiceLocator.Current.GetInstance<DeviceManager>();
            _logger = ServiceLocator.Current.GetInstance<ILog>();
        }

        private void InitCommand()
        {
            // Each command forwards to a private handler; SelectNodeChangedCommand is not created
            // here and must be assigned by the owner.
            SearchVehicleCommand = new DelegateCommand<string>(OnSearchVehicle);
            LoadedCommand = new DelegateCommand(OnLoaded);
            CheckedCommand = new DelegateCommand<TreeNodeViewModel>(OnChecked);
            UncheckedCommand = new DelegateCommand<TreeNodeViewModel>(OnUnchecked);
            NodeClickedCommand = new DelegateCommand<TreeNodeViewModel>(OnNodeClicked);
            VehicleNodeSelectedCommand = new DelegateCommand<TreeNodeViewModel>(OnVehicleNodeSelected);
            FuzzySearchCommand = new DelegateCommand<ItemSelectedEventArgs>(OnFuzzySearch);
        }

        /// <summary>
        /// 模糊匹配查找
        /// </summary>
        /// <param name="param"></param>
        private void OnFuzzySearch(ItemSelectedEventArgs param)
        {
            if (param == null)
            {
                return;
            }
            // A null SelectedItem gives a null name, which OnSearchVehicle ignores.
            OnSearchVehicle(param.SelectedItem?.Name);
        }

        private void OnVehicleNodeSelected(TreeNodeViewModel node)
        {
            if (node?.NodeTag == null)
            {
                return;
            }
            // Passes the node's tag, which is a DevNode, channel NodeBase or group, not the tree
            // node itself.
            SelectNodeChangedCommand?.Execute(node?.NodeTag);
        }

        private void OnUnchecked(TreeNodeViewModel node)
        {
            if (node == null)
            {
                return;
            }
            // Unchecking a group or the root expands that node, then collapses and unchecks every
            // node GetTotalNodes collects under it, clearing their channels too.
            if (node.NodeType == (int)NODETYPE.NODE_GROUP || node.NodeType == (int)NODETYPE.NODE_ROOTDIR)
            {
                node.IsExpanded = true;
                var tempNode = new List<TreeNodeViewModel>();
                node.GetTotalNodes(tempNode);
                tempNode.ForEach(n =>
                {
                    n.IsExpanded = false;
                    n.IsChecked = false;
                    DoSetChannelCheckState(n, false);
                });
            }
            else if (node.NodeType == (int)NODETYPE.NODE_VEHICLE)
            {
                DoSetChannelCheckState(node, false);
            }
            // After the subtree is cleared, the change is rolled up so each ancestor becomes false
            // or partial.
            DoSetParentCheckState(node, false);
        }

        private void DoSetParentCheckState(TreeNodeViewModel model, bool? nodeChecked)
        {
            // A vehicle's parent is judged against every vehicle GetTotalVehicles collects under
            // it, excluding this one. Example: a group has three vehicles, two checked; checking
            // the third makes the others all true, so the group becomes true and the recursion
            // repeats one level up.
            if (model.NodeType == (int)NODETYPE.NODE_VEHICLE)
            {
                var target = model.ParentNode;
                // Hidden vehicles have no parent, so nothing above them changes.
                if (target == null)
                    return;

                var otherVehicles = new List<TreeNodeViewModel>();
                target.GetTotalVehicles(otherVehicles);
                var exceptVehicles = otherVehicles.Except(new List<TreeNodeViewModel> { model });
                if (nodeChecked == true)
                {
                    target.IsChecked = exceptVehicles.All(x => x.IsChecked == true) ? true : (bool?)null;
                    DoSetParentCheckState(target, target.IsChecked);
                }
                else if (nodeChecked == false)
                {
                    // Unchecking one vehicle while any other under the parent is still checked or
                    // partial leaves the parent at null (partial).
                    target.IsChecked = exceptVehicles.All(x => x.IsChecked == false) ? false : (bool?)null;
                    DoSetParentCheckState(target, target.IsChecked);
                }
                else
                {
                    // A partial state makes every ancestor partial up to the root, with no need to
                    // inspect siblings.
                    while (target != null)
                    {
                        target.IsChecked = null;
                        target = target.ParentNode;
                    }
                }

            }
            else if (model.NodeType == (int)NODETYPE.NODE_GROUP)
            {
                var target = model.ParentNode;
                if (target == null)
                    return;

                var others = new List<TreeNodeViewModel>(target.ChildNodes);
                others.Remove(model);

                if (!nodeChecked.HasValue)
                {
                    while (target != null)
                    {
                        target.IsChecked = null;
                        target = target.ParentNode;
                    }
                }
                else if (nodeChecked == true)
                {
                    target.IsChecked = others.All(x => x.IsChecked == true) ? true : (bool?)null;
                    DoSetParentCheckState(target, target.IsChecked);
                }
                else
                {
                    target.IsChecked = others.All(x => x.IsChecked == false) ? false : (bool?)null;
                    DoSetParentCheckState(target, target.IsChecked);
                }
            }
        }


        /// <summary>
        /// 单击节点
        /// </summary>
        /// <param name="node"></param>
        private void OnNodeClicked(TreeNodeViewModel node)
        {
            if (node == null)
            {
                return;
            }
            // A click on a partial node is treated as an uncheck: null becomes false and the whole
            // subtree is cleared.
            if (node.IsChecked == null)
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

        private void OnChecked(TreeNodeViewModel node)
        {
            if (node == null)
            {
                return;
            }
            // Checking a group or the root expands it and checks every collected descendant and
            // their channels, but does not collapse or expand those descendants.
            if (node.NodeType == (int)NODETYPE.NODE_GROUP || node.NodeType == (int)NODETYPE.NODE_ROOTDIR)
            {
                node.IsExpanded = true;
                var tempNode = new List<TreeNodeViewModel>();
                node.GetTotalNodes(tempNode);
                tempNode.ForEach(n =>
                {
                    n.IsChecked = true;
                    DoSetChannelCheckState(n, true);
                });
            }
            else if (node.NodeType == (int)NODETYPE.NODE_VEHICLE)
            {
                DoSetChannelCheckState(node, true);
            }
            DoSetParentCheckState(node, true);
        }

        private void DoSetChannelCheckState(TreeNodeViewModel dev, bool state)
        {
            // Channels are touched only if they were built and checkboxes are shown; a vehicle
            // with no channels is left as is.
            if (ShowChannels && IsSupportCheck)
            {
                ObservableCollection<TreeNodeViewModel> vChildNodes = dev.ChildNodes;
                if (vChildNodes == null)
                {
                    return;
                }

                // Iterates a copy of the child list, so setting IsChecked cannot disturb the
                // enumeration.
                vChildNodes.ToList().ForEach(c => { c.IsChecked = state; });
            }
        }


        #endregion Private Helpers

        #region Data Load

        private void OnLoaded()
        {
            // Later Loaded calls, such as after the view is reattached, return here without
            // reloading.
            if (_hasLoaded)
            {
                return;
            }
            _hasLoaded = true;
            IsBusy = true;
            StartLoadVehicles();
        }
        /// <summary>
        /// Begin to load vehicle data
        /// </summary>
        private void StartLoadVehicles()
        {
            IsBusy = true;
            // The bound collections are cleared on the calling thread before the background build
            // starts, and IsBusy is set back to false only at the end of that build.
            Vehicles.Clear();
            VehicleDevices?.Clear();
            Task.Factory.StartNew(LoadDeviceTree);
        }

        private void OnSearchVehicle(string vehicleNo)
        {
            if (!IsSupportSearch)
            {
                return;
            }

            if (string.IsNullOrEmpty(vehicleNo))
            {
                return;
            }

            // Matches the exact NodeName and takes the first hit; hidden vehicles are still found,
            // although they have no ParentNode.
            var targetNode = VehicleDevices.FirstOrDefault(v => v.NodeName == vehicleNo);
            if (targetNode == null)
                return;

            //先展开父节点，再选择
            var parents = new List<TreeNodeViewModel>();
            // Collects the ancestor chain so SelectItem can expand each level before selecting;
            // the tree property must be set by the owner for this to reach the view.
            TreeViewHelper.GetParentNode(targetNode.ParentNode, parents);
            TreeViewHelper.SelectItem(tree, targetNode, parents);

            // The check is set directly rather than through OnChecked, so channel and ancestor
            // check states keep their prior values.
            targetNode.IsChecked = true;
        }

        #endregion Data Load
    }
}
