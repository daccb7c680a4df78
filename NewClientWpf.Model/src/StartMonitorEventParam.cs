using System;

namespace NewClientWpf.Model
{
    /// <summary>
    /// Asks to start or stop the live video of a channel; EventCallback reports whether it succeeded.
    /// </summary>
    public class StartMonitorEventParam
    {
        public ChannelNode Channel { get; set; }
        public bool StartMonitor { get; set; }
        public Action<bool> EventCallback { get; set; }
    }
}
