/*
 * Prism event whose payload is an array of int values, with no members added.
 */
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class ShowAlarmRemindWindowEvent : PubSubEvent<int[]>
    {
    }
}
