/*
 * Prism event carrying a single bool payload and declaring no members of its own.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class ShowAnnouncementWindowEvent : PubSubEvent<bool>
    {
    }
}
