using System.Collections.Generic;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A node of the alarm shield tree: an alarm group, or an alarm type (DataValue holds its ids)
    /// below it.
    /// </summary>
    public class AlarmShieldNode : ObservableBase
    {
        private string _nodeName;
        public string NodeName { get => _nodeName; set => Set(() => NodeName, ref _nodeName, value); }
        private NodeTypeEnum _nodeType;
        public NodeTypeEnum NodeType { get => _nodeType; set => Set(() => NodeType, ref _nodeType, value); }
        private string _nodeIcon;
        public string NodeIcon { get => _nodeIcon; set => Set(() => NodeIcon, ref _nodeIcon, value); }
        private string _dataValue;
        public string DataValue { get => _dataValue; set => Set(() => DataValue, ref _dataValue, value); }
        private string _isJt;
        public string IsJt { get => _isJt; set => Set(() => IsJt, ref _isJt, value); }
        private string _isActiveSafeAlarm;
        public string IsActiveSafeAlarm { get => _isActiveSafeAlarm; set => Set(() => IsActiveSafeAlarm, ref _isActiveSafeAlarm, value); }
        private bool _isChecked;
        public bool IsChecked { get => _isChecked; set => Set(() => IsChecked, ref _isChecked, value); }
        private bool _isExpanded;
        public bool IsExpanded { get => _isExpanded; set => Set(() => IsExpanded, ref _isExpanded, value); }
        private List<AlarmShieldNode> _childNodes;
        public List<AlarmShieldNode> ChildNodes { get => _childNodes; set => Set(() => ChildNodes, ref _childNodes, value); }
    }
}
