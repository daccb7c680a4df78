using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Active safety alarms found for the searched track, in ascending alarm time.
    /// </summary>
    public class AddActiveSafeAlarmToListEvent : PubSubEvent<List<PeripheralAlarmModel>>
    {
    }
}
