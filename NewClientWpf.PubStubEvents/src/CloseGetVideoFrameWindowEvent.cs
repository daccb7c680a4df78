/*
 * Prism event class that passes one string from its publishers to its subscribers.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class CloseGetVideoFrameWindowEvent : PubSubEvent<string>
    {
    }
}
