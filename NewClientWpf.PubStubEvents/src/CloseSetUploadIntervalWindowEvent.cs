/*
 * Prism event whose Publish calls deliver one string argument to its subscribers.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class CloseSetUploadIntervalWindowEvent : PubSubEvent<string>
    {
    }
}
