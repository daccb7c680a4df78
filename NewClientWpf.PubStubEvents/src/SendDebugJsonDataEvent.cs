/*
 * Prism event through which one string payload is published to its subscribers.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class SendDebugJsonDataEvent : PubSubEvent<string>
    {
    }
}
