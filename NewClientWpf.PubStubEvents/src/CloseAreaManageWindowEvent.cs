/*
 * Prism event carrying a string, identified to the event aggregator by its type alone.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class CloseAreaManageWindowEvent : PubSubEvent<string>
    {
    }
}
