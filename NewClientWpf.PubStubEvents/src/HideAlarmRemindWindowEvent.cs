/*
 * Prism event type with a string payload and no behaviour beyond the base class.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class HideAlarmRemindWindowEvent : PubSubEvent<string>
    {
    }
}
