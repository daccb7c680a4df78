using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// JSON text of a real-time report of a device.
    /// </summary>
    public class ReportNowMsgEvent : PubSubEvent<string>
    {
    }
}
