namespace NewClientWpf.Model
{
    /// <summary>
    /// A group node of the vehicle tree; its children are subgroups and devices.
    /// </summary>
    public class DeviceGroupNode : DeviceNode
    {
    }
}
