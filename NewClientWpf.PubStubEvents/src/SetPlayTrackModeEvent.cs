using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Track play mode: 0 plays normally.
    /// </summary>
    public class SetPlayTrackModeEvent : PubSubEvent<int>
    {
    }
}
