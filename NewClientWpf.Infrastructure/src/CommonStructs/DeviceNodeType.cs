namespace NewClientWpf.Infrastructure.CommonStructs
{
    /// <summary>
    /// Values of DeviceNode.NodeType. Root, group, device and channel keep the numbering of the
    /// tools' tree nodes (1 root, 2 group, 3 vehicle, 4 channel); ChildGroup marks a group below
    /// the root. JtPt is compared with a device's DevType to single out JT platform devices.
    /// </summary>
    public static class DeviceNodeType
    {
        public const int Root = 1;
        public const int Group = 2;
        public const int Device = 3;
        public const int Channel = 4;
        public const int ChildGroup = 5;
        public const int JtPt = 6;
    }
}
