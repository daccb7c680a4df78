/*
 * Models one node of a device tree for WPF binding: groups, devices and channels share this type
 * and are told apart by NodeType. Display state, such as expansion, selection, the tri-state check
 * and the icons, goes through the inherited Set helper. Each node owns a ChildNodes collection.
 * The three GetTotal methods walk it recursively, descending only through ChildGroup nodes, and
 * append matching descendants to a list the caller supplies. Nothing here sets ParentNode or
 * ParentNodeId when a child is added, so the code that builds the tree must link both directions.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using NewClientWpf.Infrastructure;
using NewClientWpf.Infrastructure.CommonStructs;
using System.Windows;

namespace NewClientWpf.Model
{
    public class DeviceNode : ObservableBase
    {
        private ObservableCollection<DeviceNode> _childNodes;

        private int _id;
        private bool? _isChecked;
        private bool _isExpanded;
        private bool _isSelected;
        private string _nodeIcon;
        private string _nodeId;
        private string _nodeName;
        private int _nodeType;
        private DeviceNode _parentNode;
        private int _parentNodeId;
        private bool _showSelect;
        private int _devIcon;
        private string _SignalTypeICO;
        private Thickness _SignalIntensity;
        private string _lockStatusIcon;
        /// <summary>
        /// ChildNodes starts as an empty collection so the GetTotal methods can call Any() on it.
        /// If it is later set to null, those calls throw.
        /// </summary>
        public DeviceNode()
        {
            ChildNodes = new ObservableCollection<DeviceNode>();
        }

        public string Imei { get; set; }

        public int Id
        {
            get => _id;
            set => Set(() => Id, ref _id, value);
        }

        public string NodeName
        {
            get => _nodeName;
            set => Set(() => NodeName, ref _nodeName, value);
        }

        public string NodeId
        {
            get => _nodeId;
            set => Set(() => NodeId, ref _nodeId, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);

        }

        /// <summary>
        /// Nullable, so besides checked and unchecked it can hold a third, undetermined state.
        /// </summary>
        public bool? IsChecked
        {
            get => _isChecked;
            set => Set(() => IsChecked, ref _isChecked, value);

        }


        /// <summary>
        ///     父节点ID
        /// </summary>
        public int ParentNodeId
        {
            get => _parentNodeId;
            set => Set(() => ParentNodeId, ref _parentNodeId, value);
        }

        /// <summary>
        ///     节点图标名称
        /// </summary>
        public string NodeIcon
        {
            get => _nodeIcon;
            set => Set(() => NodeIcon, ref _nodeIcon, value);
        }

        /// <summary>
        ///     节点类型
        /// </summary>
        public int NodeType
        {
            get => _nodeType;
            set => Set(() => NodeType, ref _nodeType, value);
        }

        /// <summary>
        ///     是否显示复选
        /// </summary>
        public bool ShowSelect
        {
            get => _showSelect;
            set => Set(() => ShowSelect, ref _showSelect, value);
        }

        public DeviceNode ParentNode
        {
            get => _parentNode;
            set => Set(() => ParentNode, ref _parentNode, value);
        }

        public int DevIcon
        {
            get => _devIcon;
            set => Set(() => DevIcon, ref _devIcon, value);
        }

        public string SignalTypeICO
        {
            get => _SignalTypeICO;
            set => Set(() => SignalTypeICO, ref _SignalTypeICO, value);
        }

        public Thickness SignalIntensity
        {
            get => _SignalIntensity;
            set => Set(() => SignalIntensity, ref _SignalIntensity, value);
        }

        public string LockStatusIcon
        {
            get => _lockStatusIcon;
            set => Set(()=> LockStatusIcon,ref _lockStatusIcon ,value);
        }
        public bool IsJtDev { get; set; }

        public ObservableCollection<DeviceNode> ChildNodes
        {
            get => _childNodes;
            set => Set(() => ChildNodes, ref _childNodes, value);
        }

        /// <summary>
        ///     获取后代中的车辆
        /// </summary>
        /// <param name="vehicles"></param>
        public void GetTotalVehicles(List<DeviceNode> vehicles)
        {
            // Appends the Device children of this node, then recurses only into ChildGroup
            // children, so devices below a Device node or below other node types are not
            // collected. The list is never cleared, so reusing it across calls adds duplicates.
            // Example: a root with children [Device A, ChildGroup G containing Device B] yields
            // [A, B].
            if (!ChildNodes.Any())
            {
                return;
            }
            vehicles.AddRange(ChildNodes.Where(v => v.NodeType == DeviceNodeType.Device));

            // ToList produces a List so that List.ForEach can drive the recursion, one group
            // subtree at a time in child order.
            ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup)?.ToList().ForEach(p => p.GetTotalVehicles(vehicles));
        }

        /// <summary>
        ///     获取全部后代节点
        /// </summary>
        /// <param name="nodes"></param>
        public void GetTotalNodes(List<DeviceNode> nodes)
        {
            if (!ChildNodes.Any())
            {
                return;
            }

            // Keeps every child except channels, so both devices and groups are added, but
            // recursion still goes only into ChildGroup nodes. Example: a group with [Device D
            // having channels C1 and C2, ChildGroup H containing Device E] yields [D, H, E].
            nodes.AddRange(ChildNodes.Where(v => v.NodeType != DeviceNodeType.Channel));

            ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup)?.ToList().ForEach(p => p.GetTotalNodes(nodes));
        }

        /// <summary>
        ///     获取后代中的分组
        /// </summary>
        /// <param name="deviceGroups"></param>
        public void GetTotalGroups(List<DeviceNode> deviceGroups)
        {
            if (!ChildNodes.Any())
            {
                return;
            }
            // Within each parent, siblings are added before their subtrees are visited. For a root
            // with [H containing group K, J], H and J are added first and then K from H's subtree,
            // giving [H, J, K].
            deviceGroups.AddRange(ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup));

            ChildNodes.Where(v => v.NodeType == DeviceNodeType.ChildGroup)?.ToList().ForEach(p => p.GetTotalGroups(deviceGroups));
        }
    }
}
