namespace MIVOMEX.Entity.Device
{
    /// <summary>
    /// Kind of a node of the vehicle tree: the root, a group or a vehicle.
    /// </summary>
    public enum NODETYPE
    {
        NODE_ROOTDIR = 1,
        NODE_GROUP = 2,
        NODE_VEHICLE = 3
    }
}
