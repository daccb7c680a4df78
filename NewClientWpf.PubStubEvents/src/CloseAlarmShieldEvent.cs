using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the alarm shield dialog.
    /// </summary>
    public class CloseAlarmShieldEvent : PubSubEvent<string>
    {
    }
}
