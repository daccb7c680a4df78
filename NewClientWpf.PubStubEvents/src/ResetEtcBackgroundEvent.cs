using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Resets the background of the ETC tab of the monitor.
    /// </summary>
    public class ResetEtcBackgroundEvent : PubSubEvent<string>
    {
    }
}
