/*
 * Models a node in a device tree of groups, devices and channels, told apart by NodeType, with an
 * extra channel index and number, an online-state code and a privacy flag. Every property with a
 * backing field is assigned through the inherited Set helper. ChildNodes is created empty in the
 * constructor and drives three recursive collectors, which append descendants to a list the caller
 * owns and descend only through ChildGroup nodes. ParentNode, ParentNodeId and ChildNodes are
 * independent properties, so linking a child to its parent is left to the code that builds the
 * tree.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Model
{
    public class DeviceNodeModel : ObservableBase
    {
        /// <summary>
        /// ChannelIndex is unsigned and ChannelNum is signed. The class keeps no relation between
        /// them, so each must be set on its own.
        /// </summary>
        private uint _channelIndex;
        private int _channelNum;
        private ObservableCollection<DeviceNodeModel> _childNodes;

        private int _id;
        private bool? _isChecked;
        private bool _isExpanded;
        private int _isOnline;
        private bool _isSelected;

        private string _nodeIcon;
        private string _nodeId;
        private string _nodeName;
        private int _nodeType;
        private DeviceNodeModel _parentNode;
        private int _parentNodeId;
        private bool _showSelect;
        private int _devIcon;
        private bool _isPrivacy;
        /// <summary>
        /// Creating ChildNodes here lets the collectors call Any() on a fresh node. Replacing it
        /// with null afterwards makes them throw ArgumentNullException.
        /// </summary>
        public DeviceNodeModel()
        {
            ChildNodes = new ObservableCollection<DeviceNodeModel>();
        }

        /// <summary>
        /// 设备图标
        /// </summary>
        public int DevIcon
        {
            get => _devIcon;
            set => Set(() => DevIcon, ref _devIcon, value);
        }
        /// <summary>
        /// 通道索引
        /// </summary>
        public uint ChannelIndex
        {
            get => _channelIndex;
            set => Set(() => ChannelIndex, ref _channelIndex, value);
        }


        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);

        }
        /// <summary>
        /// 节点ID
        /// </summary>
        public int Id
        {
            get => _id;
            set => Set(() => Id, ref _id, value);
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public DeviceNodeModel ParentNode
        {
            get => _parentNode;
            set => Set(() => ParentNode, ref _parentNode, value);
        }


        /// <summary>
        /// 通道号
        /// </summary>
        public int ChannelNum
        {
            get => _channelNum;
            set => Set(() => ChannelNum, ref _channelNum, value);
        }

        /// <summary>
        /// 子节点
        /// </summary>
        public ObservableCollection<DeviceNodeModel> ChildNodes
        {
            get => _childNodes;
            set => Set(() => ChildNodes, ref _childNodes, value);
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            get => _nodeName;
            set => Set(() => NodeName, ref _nodeName, value);
        }

        /// <summary>
        /// 节点编号
        /// </summary>
        public string NodeId
        {
            get => _nodeId;
            set => Set(() => NodeId, ref _nodeId, value);
        }


        /// <summary>
        /// 父节点ID
        /// </summary>
        public int ParentNodeId
        {
            get => _parentNodeId;
            set => Set(() => ParentNodeId, ref _parentNodeId, value);
        }

        /// <summary>
        /// 节点图标名称
        /// </summary>
        public string NodeIcon
        {
            get => _nodeIcon;
            set => Set(() => NodeIcon, ref _nodeIcon, value);
        }

        /// <summary>
        /// 节点类型
        /// </summary>
        public int NodeType
        {
            get => _nodeType;
            set => Set(() => NodeType, ref _nodeType, value);
        }


        /// <summary>
        ///     0:在线 1：离线（外部判断）
        /// </summary>
        public int IsOnLine
        {
            // This is an int code rather than a bool, and values other than the two listed above
            // are not rejected.
            get => _isOnline;
            set => Set(() => IsOnLine, ref _isOnline, value);
        }

        /// <summary>
        ///     是否显示复选
        /// </summary>
        public bool ShowSelect
        {
            get => _showSelect;
            set => Set(() => ShowSelect, ref _showSelect, value);
        }

        /// <summary>
        ///     是否被选中
        /// </summary>
        public bool? IsChecked
        {
            get => _isChecked;
            set => Set(() => IsChecked, ref _isChecked, value);
        }

        /// <summary>
        /// 是否隐私
        /// </summary>
        public bool IsPrivacy
        {
            get => _isPrivacy;
            set => Set(() => IsPrivacy, ref _isPrivacy, value);
        }

        /// <summary>
        ///     获取后代中的车辆
        /// </summary>
        /// <param name="vehicles"></param>
        public void GetTotalVehicles(List<DeviceNodeModel> vehicles)
        {
            // Collects Device children first, then repeats the walk inside each ChildGroup child
            // in order. Devices under any non-group node, including another device, are skipped.
            // Results are appended to the given list, which is never cleared. Example: root
            // [Device A, ChildGroup G [Device B, ChildGroup H [Device C]]] yields [A, B, C].
            if (!ChildNodes.Any())
            {
                return;
            }
            vehicles.AddRange(ChildNodes.Where(v => v.NodeType == DeviceNodeType.Device));

            ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup)?.ToList().ForEach(p => p.GetTotalVehicles(vehicles));
        }

        /// <summary>
        ///     获取全部后代节点
        /// </summary>
        /// <param name="nodes"></param>
        public void GetTotalNodes(List<DeviceNodeModel> nodes)
        {
            // Adds every non-Channel child, so devices and groups both land in the list, but only
            // groups are descended into; channels under a device never appear. Example: root
            // [Device D [Channel C], ChildGroup G [Device E]] yields [D, G, E].
            if (!ChildNodes.Any())
            {
                return;
            }
            nodes.AddRange(ChildNodes.Where(v => v.NodeType != DeviceNodeType.Channel));

            ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup)?.ToList().ForEach(p => p.GetTotalNodes(nodes));
        }


        /// <summary>
        ///     获取后代中的分组
        /// </summary>
        /// <param name="deviceGroups"></param>
        public void GetTotalGroups(List<DeviceNodeModel> deviceGroups)
        {
            // Returns only groups, level by level within each parent. Root [G [K], J] gives [G, J,
            // K], because both direct children are added before G's subtree is visited.
            if (!ChildNodes.Any())
            {
                return;
            }
            deviceGroups.AddRange(ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup));

            ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup)?.ToList().ForEach(p => p.GetTotalGroups(deviceGroups));
        }
    }
}
