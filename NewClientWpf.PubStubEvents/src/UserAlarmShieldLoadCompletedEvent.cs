/*
 * Prism event whose payload is a List of strings, with no members added.
 */
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    public class UserAlarmShieldLoadCompletedEvent : PubSubEvent<List<string>>
    {
    }
}
