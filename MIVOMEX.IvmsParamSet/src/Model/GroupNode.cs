using MIVOMEX.Entity.Device;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One group of the list the client hands over; ParentId 0 marks a top group.
    /// </summary>
    public class GroupNode : NodeBase
    {
        public GroupNode()
        {
            NodeType = (int)NODETYPE.NODE_GROUP;
        }

        public int ParentId { get; set; }
    }
}
