using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the alarm shield dialog.
    /// </summary>
    public class PopupAlarmShieldEvent : PubSubEvent<string>
    {
    }
}
