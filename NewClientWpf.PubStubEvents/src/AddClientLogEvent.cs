using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A client log entry (a message, an exception or both) raised by a screen or service.
    /// </summary>
    public class AddClientLogEvent : PubSubEvent<ClientLog>
    {
    }
}
