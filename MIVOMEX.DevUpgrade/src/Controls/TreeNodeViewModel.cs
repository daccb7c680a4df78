/*
 * Models one node of a bindable tree: each node holds an id, name, numeric type, icon, UI state
 * flags and a free-form tag, plus its children in an observable collection. The two walker methods
 * start at a node and move downward, appending matching descendants to a list the caller supplies.
 * They descend only through AppLocation children, so subtrees under Directory or other node types
 * are never searched.
 */
using MIVOMEX.Framework.Model;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

namespace MIVOMEX.DevUpgrade.Controls
{
    public class TreeNodeViewModel : ObservableBase
    {
        bool? _isChecked;
        bool _isExpanded, _isSelected;
        int _nodeId;
        string _nodeIcon;
        string _nodeName;
        object _nodeTag;
        int _nodeType;
        bool _showSelect;
        TreeNodeViewModel _parentNode;
        public TreeNodeViewModel()
        {
            // ChildNodes starts non-null so the walkers can call Any() on it; assigning null
            // through its setter would make them throw.
            this.ChildNodes = new ObservableCollection<TreeNodeViewModel>();
        }

        public int NodeId { get => _nodeId; set => Set(() => NodeId, ref _nodeId, value); }
        public string NodeName { get { return _nodeName; } set => Set(() => NodeName, ref _nodeName, value); }
        public int NodeType { get { return _nodeType; } set => Set(() => NodeType, ref _nodeType, value); }
        public string NodeIcon { get { return _nodeIcon; } set => Set(() => NodeIcon, ref _nodeIcon, value); }
        public bool IsExpanded { get { return _isExpanded; } set => Set(() => IsExpanded, ref _isExpanded, value); }
        public bool? IsChecked { get { return _isChecked; } set => Set(() => IsChecked, ref _isChecked, value); }
        public bool IsSelected { get { return _isSelected; } set => Set(() => IsSelected, ref _isSelected, value); }
        public bool ShowSelect { get { return _showSelect; } set => Set(() => ShowSelect, ref _showSelect, value); }
        public object NodeTag { get { return _nodeTag; } set => Set(() => NodeTag, ref _nodeTag, value); }
        /// <summary>
        /// Adding a node to ChildNodes does not set its ParentNode; callers link it themselves.
        /// </summary>
        public TreeNodeViewModel ParentNode { get { return _parentNode; } set => Set(() => ParentNode, ref _parentNode, value); }
        public ObservableCollection<TreeNodeViewModel> ChildNodes { get; set; }

        /// <summary>
        /// Enum GetHashCode yields the enum's integer value here, compared with NodeType. Example:
        /// children [Directory D, AppLocation L, Application A], with L holding [Application B],
        /// append L, A, B; D's subtree is skipped and duplicates are not filtered.
        /// </summary>
        public void GetTotalNodes(List<TreeNodeViewModel> childNodes)
        {
            if (!ChildNodes.Any()) return;
            childNodes.AddRange(ChildNodes.Where(v => v.NodeType != DevelopEntryTreeNodeType.Directory.GetHashCode()));
            ChildNodes.Where(v => v.NodeType == DevelopEntryTreeNodeType.AppLocation.GetHashCode()).ToList().ForEach(p => p.GetTotalNodes(childNodes));
        }
        /// <summary>
        /// Same walk, but keeps only Application nodes; the example above appends A, B.
        /// </summary>
        public void GetTotalVehicles(List<TreeNodeViewModel> childNodes)
        {
            if (!ChildNodes.Any()) return;
            childNodes.AddRange(ChildNodes.Where(v => v.NodeType == DevelopEntryTreeNodeType.Application.GetHashCode()));
            ChildNodes.Where(v => v.NodeType == DevelopEntryTreeNodeType.AppLocation.GetHashCode()).ToList().ForEach(p => p.GetTotalVehicles(childNodes));
        }
    }
}
