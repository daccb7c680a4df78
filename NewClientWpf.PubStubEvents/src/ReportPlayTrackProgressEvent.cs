using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Progress of track playback, in percent.
    /// </summary>
    public class ReportPlayTrackProgressEvent : PubSubEvent<double>
    {
    }
}
