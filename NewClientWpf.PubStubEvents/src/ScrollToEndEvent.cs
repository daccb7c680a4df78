using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Scrolls the send text history to its end.
    /// </summary>
    public class ScrollToEndEvent : PubSubEvent<string>
    {
    }
}
