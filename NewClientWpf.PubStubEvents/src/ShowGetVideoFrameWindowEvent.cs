/*
 * Empty subclass of Prism's PubSubEvent, typed to carry a single string payload.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class ShowGetVideoFrameWindowEvent : PubSubEvent<string>
    {
    }
}
