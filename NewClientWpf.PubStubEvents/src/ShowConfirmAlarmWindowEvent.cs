using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Shows the alarm confirmation window.
    /// </summary>
    public class ShowConfirmAlarmWindowEvent : PubSubEvent<string>
    {
    }
}
