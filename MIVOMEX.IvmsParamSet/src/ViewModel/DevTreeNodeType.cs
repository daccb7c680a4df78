using MIVOMEX.Entity.Device;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// Node types of the device tree as TreeNodeViewModel counts them; the values are those the
    /// tree gives its group and vehicle nodes. This tool builds no channel nodes.
    /// </summary>
    public enum DevTreeNodeType
    {
        Department = (int)NODETYPE.NODE_GROUP,
        Vehicle = (int)NODETYPE.NODE_VEHICLE,
        Channel = -1
    }
}
