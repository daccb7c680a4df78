using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Resets the background of the passenger flow tab of the monitor.
    /// </summary>
    public class ResetPassengerBackgroundEvent : PubSubEvent<string>
    {
    }
}
