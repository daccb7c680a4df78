using System;
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Options of a device picker request and the callbacks that receive the picked nodes (with
    /// the chosen task level for CallbackEx).
    /// </summary>
    public class ShowSelectDeviceEventParam
    {
        public bool ShowChannels { get; set; }
        public bool SelectChannelsOnly { get; set; }
        public bool SelectBothDeviceAndChannel { get; set; }
        public bool ShowTaskLevel { get; set; }
        public bool IsSupportCheck { get; set; }
        public bool IsOnlyShowOnline { get; set; }
        public string DefSelectDev { get; set; }
        public int FilterDevType { get; set; }
        public List<int> SpecificDevTypes { get; set; }
        public Action<List<DeviceNode>> Callback { get; set; }
        public Action<List<DeviceNode>, int> CallbackEx { get; set; }
    }
}
