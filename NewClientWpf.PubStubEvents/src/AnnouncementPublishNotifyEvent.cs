/*
 * Declares a Prism event with a string payload and no members of its own.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class AnnouncementPublishNotifyEvent : PubSubEvent<string>
    {
    }
}
