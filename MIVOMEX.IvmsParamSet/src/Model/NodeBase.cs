/*
 * Tree node for a bindable hierarchy: Id, Name, NodeType and NodeIcon send change notification
 * through Set, and each node owns a collection of child nodes.
 */
using System.Collections.ObjectModel;
using MIVOMEX.Framework.Model;
using MIVOMEX.Service;

namespace MIVOMEX.ParamSet.Model
{
    public class NodeBase : ObservableBase
    {
        private int _id;
        private string _name;
        private int _nodeType;
        private string _nodeIcon;

        public NodeBase()
        {
            // Created here so children can be added straight away; the ChildNodes setter is an
            // auto-property and sends no notification when the collection is replaced.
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
            get
            {
                return _nodeIcon;
            }

            set
            {
                Set(() => NodeIcon, ref _nodeIcon, value);
            }
        }

        public ObservableCollection<NodeBase> ChildNodes { get; set; }
    }
}
