using System.Collections.ObjectModel;
using MIVOMEX.Framework.Model;

namespace MIVOMEX.DevUpgrade.Model
{
    /// <summary>
    /// Tree node of the device list; channels of a device are its ChildNodes.
    /// </summary>
    public class NodeBase : ObservableBase
    {
        private int _id;
        private string _name;
        private int _nodeType;
        private string _nodeIcon;

        public NodeBase()
        {
            ChildNodes = new ObservableCollection<NodeBase>();
        }

        public int Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public int NodeType
        {
            get { return _nodeType; }
            set { Set(() => NodeType, ref _nodeType, value); }
        }

        public string NodeIcon
        {
            get { return _nodeIcon; }
            set { Set(() => NodeIcon, ref _nodeIcon, value); }
        }

        public ObservableCollection<NodeBase> ChildNodes { get; set; }
    }
}
