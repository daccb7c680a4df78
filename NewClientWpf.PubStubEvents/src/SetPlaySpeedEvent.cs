using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Interval between track points during playback.
    /// </summary>
    public class SetPlaySpeedEvent : PubSubEvent<int>
    {
    }
}
