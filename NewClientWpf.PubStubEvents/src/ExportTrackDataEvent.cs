using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Exports the track data of a vehicle and time range.
    /// </summary>
    public class ExportTrackDataEvent : PubSubEvent<ExportTrackDataParam>
    {
    }
}
