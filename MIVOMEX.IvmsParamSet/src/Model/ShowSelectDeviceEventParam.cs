using System;
using System.Collections.Generic;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Options for a device selection request. The flags are independent and no combination is
    /// checked here, e.g. SelectChannelsOnly together with SelectBothDeviceAndChannel.
    /// </summary>
    public class ShowSelectDeviceEventParam
    {
        /// <summary>
        /// 是否需要显示设备通道，否表示只显示设备
        /// </summary>
        public bool ShowChannels { get; set; }

        /// <summary>
        /// 是否只选择设备通道
        /// </summary>
        public bool SelectChannelsOnly { get; set; }

        /// <summary>
        /// 是否选择级别
        /// </summary>
        public bool ShowTaskLevel { get; set; }

        /// <summary>
        /// 选择回调函数
        /// </summary>
        public Action<List<DevNode>> Callback { get; set; }

        /// <summary>
        /// Gets the same selection list as Callback plus an int; neither callback is set by
        /// default.
        /// </summary>
        public Action<List<DevNode>, int> CallbackEx { get; set; }

        /// <summary>
        /// 默认选择设备
        /// </summary>
        public string DefSelectDev { get; set; }

        /// <summary>
        /// 过滤设备的类别
        /// </summary>
        public int FilterDevType { get; set; }

        /// <summary>
        /// 是否支持复选框选择
        /// </summary>
        public bool IsSupportCheck { get; set; }

        /// <summary>
        /// 可以选择通道与设备
        /// </summary>
        public bool SelectBothDeviceAndChannel { get; set; }

        /// <summary>
        /// 是否只显示在线
        /// </summary>
        public bool IsOnlyShowOnline { get; set; }
    }
}
