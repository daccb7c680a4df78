/*
 * Declares three Prism events, each of which publishes a single string payload to its subscribers.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class DeviceFenceUpLoadEvent : PubSubEvent<string> { }

    public class WebConfigChangedEvent : PubSubEvent<string> { }

    public class CloseDiskFormatWindowEvent : PubSubEvent<string> { }
}
