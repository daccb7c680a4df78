using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the track history dialog.
    /// </summary>
    public class CloseTrackHistoryEvent : PubSubEvent<string>
    {
    }
}
