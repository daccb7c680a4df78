using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the statistics window of the whole device tree.
    /// </summary>
    public class ShowTotalStatisticsInfoEvent : PubSubEvent<string>
    {
    }
}
