using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Searches and plays the track of a vehicle and time range.
    /// </summary>
    public class RemotePlayTrackEvent : PubSubEvent<PathQueryModel>
    {
    }
}
