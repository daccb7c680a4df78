using NewClientWpf.Model;
using Prism.Events;
using System.Collections.Generic;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// OBD records of the searched track, in ascending report time.
    /// </summary>
    public class AddObdDataToListEvent : PubSubEvent<List<TrackObdModel>>
    {
    }
}
