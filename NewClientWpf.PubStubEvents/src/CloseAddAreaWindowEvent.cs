/*
 * Empty Prism event type whose subscribers receive a single string payload.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class CloseAddAreaWindowEvent : PubSubEvent<string>
    {
    }
}
