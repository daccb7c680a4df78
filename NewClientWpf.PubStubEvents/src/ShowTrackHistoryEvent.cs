using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the track history dialog.
    /// </summary>
    public class ShowTrackHistoryEvent : PubSubEvent<string>
    {
    }
}
