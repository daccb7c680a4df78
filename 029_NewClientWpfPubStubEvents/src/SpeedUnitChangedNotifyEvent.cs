using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The speed unit changed; the track screen converts its speeds.
    /// </summary>
    public class SpeedUnitChangedNotifyEvent : PubSubEvent<int>
    {
    }
}
