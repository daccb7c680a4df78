using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Result of the web version query: true when the server offers the new web interface.
    /// </summary>
    public class GetWebVersionEvent : PubSubEvent<bool>
    {
    }
}
