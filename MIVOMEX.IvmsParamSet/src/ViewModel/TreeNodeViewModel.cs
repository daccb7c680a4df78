/*
 * Represents one node of an observable device tree. Each node holds an id, name, type, icon,
 * expand/check/select state, an attached tag, and links to its parent and children. Every property
 * setter raises change notification through Set, so bound tree views update. Two recursive methods
 * collect nodes from the subtree into a list supplied by the caller, and they descend only through
 * Department nodes.
 */
using MIVOMEX.Framework.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MIVOMEX.ParamSet.ViewModel
{

    public class TreeNodeViewModel : ObservableBase
    {
        /// <summary>
        /// Nullable so the check box can show a third, indeterminate state. Nothing here updates it
        /// from the children.
        /// </summary>
        private bool? _isChecked;
        private bool _isExpanded;

        private int _nodeId;
        private string _nodeIcon;
        private string _nodeName;
        private object _nodeTag;
        private int _nodeType;

        private bool _showSelect;

        public TreeNodeViewModel()
        {
            // ChildNodes starts empty, so the collectors can call Any on it. Its setter is public,
            // so it can still be replaced later.
            ChildNodes = new ObservableCollection<TreeNodeViewModel>();
        }

        /// <summary>
        ///     节点Id
        /// </summary>
        public int NodeId
        {
            get { return _nodeId; }
            set { Set(() => this.NodeId, ref _nodeId, value); }
        }

        /// <summary>
        ///     节点名称
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { Set(() => this.NodeName, ref _nodeName, value); }
        }

        /// <summary>
        ///     节点类型
        /// </summary>
        public int NodeType
        {
            get { return _nodeType; }
            set { Set(() => this.NodeType, ref _nodeType, value); }
        }

        /// <summary>
        ///     节点图标
        /// </summary>
        public string NodeIcon
        {
            get { return _nodeIcon; }
            set { Set(() => this.NodeIcon, ref _nodeIcon, value); }
        }

        /// <summary>
        ///     是否展开
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => this.IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        ///     是否选中
        /// </summary>
        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                Set(() => this.IsChecked, ref _isChecked, value);
            }
        }
        private bool _isSelected;

        /// <summary>
        ///     选中节点
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => this.IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        ///     是否显示复选框
        /// </summary>
        public bool ShowSelect
        {
            get { return _showSelect; }
            set { Set(() => this.ShowSelect, ref _showSelect, value); }
        }

        /// <summary>
        ///     节点附加对象
        /// </summary>
        public object NodeTag
        {
            get { return _nodeTag; }
            set { Set(() => this.NodeTag, ref _nodeTag, value); }
        }
        private TreeNodeViewModel _parentNode;

        /// <summary>
        ///     父节点
        /// </summary>
        public TreeNodeViewModel ParentNode
        {
            get { return _parentNode; }
            // Adding a node to ChildNodes does not set its ParentNode, so callers must link both
            // directions themselves.
            set { Set(() => this.ParentNode, ref _parentNode, value); }
        }

        /// <summary>
        ///     子节点列表
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> ChildNodes { get; set; }

        /// <summary>
        /// Appends to the caller's list without clearing it, and never adds this node itself. It
        /// adds all direct children except Channel nodes, then recurses into Department children
        /// only. Example: department A holds vehicle V (with channel C) and department B (with
        /// vehicle W); calling this on A yields V, B, W.
        /// </summary>
        public void GetTotalNodes(List<TreeNodeViewModel> childNodes)
        {
            if (!ChildNodes.Any())
                return;

            childNodes.AddRange(ChildNodes.Where(v => v.NodeType != (int)DevTreeNodeType.Channel));

            ChildNodes.Where(v => v.NodeType == (int)DevTreeNodeType.Department)?.ToList().ForEach(p =>
            {
                p.GetTotalNodes(childNodes);
            });
        }
        /// <summary>
        /// Collects only Vehicle children at each level and recurses through Department children.
        /// Vehicles under other node types are not reached. With the same tree as above, calling
        /// this on A yields V, W.
        /// </summary>
        public void GetTotalVehicles(List<TreeNodeViewModel> childNodes)
        {
            if (!ChildNodes.Any())
                return;

            childNodes.AddRange(ChildNodes.Where(v => v.NodeType == (int)DevTreeNodeType.Vehicle));

            ChildNodes.Where(v => v.NodeType == (int)DevTreeNodeType.Department)?.ToList().ForEach(p =>
            {
                p.GetTotalVehicles(childNodes);
            });
        }

    }
}
