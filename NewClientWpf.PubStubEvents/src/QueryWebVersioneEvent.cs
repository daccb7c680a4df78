using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Asks the manage module to query the web version.
    /// </summary>
    public class QueryWebVersioneEvent : PubSubEvent<string>
    {
    }
}
