/*
 * Prism pub-sub event whose subscribers receive a list of strings.
 */
using System.Collections.Generic;
using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    public class InsertVehicleAckEvent : PubSubEvent<List<string>>
    {
    }
}
