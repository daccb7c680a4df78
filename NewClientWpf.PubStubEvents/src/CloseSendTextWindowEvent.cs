using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the send text dialog.
    /// </summary>
    public class CloseSendTextWindowEvent : PubSubEvent<string>
    {
    }
}
