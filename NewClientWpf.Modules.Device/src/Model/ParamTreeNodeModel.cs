using NewClientWpf.Infrastructure;
using System.Collections.ObjectModel;

namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// A node of the parameter dialog's tree: a group of pages, or a page (NodeType 1).
    /// </summary>
    public class ParamTreeNodeModel : ObservableBase
    {
        private string _nodeId;
        public string NodeId { get => _nodeId; set => Set(() => NodeId, ref _nodeId, value); }

        private string _nodeName;
        public string NodeName { get => _nodeName; set => Set(() => NodeName, ref _nodeName, value); }

        private int _nodeType;
        public int NodeType { get => _nodeType; set => Set(() => NodeType, ref _nodeType, value); }

        private bool _isExpand;
        public bool IsExpand { get => _isExpand; set => Set(() => IsExpand, ref _isExpand, value); }

        private bool _isSelected;
        public bool IsSelected { get => _isSelected; set => Set(() => IsSelected, ref _isSelected, value); }

        public ObservableCollection<ParamTreeNodeModel> ChildNodes { get; } = new ObservableCollection<ParamTreeNodeModel>();
    }
}
