using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The speed unit set on the web interface.
    /// </summary>
    public class SpeedUnitChangedFromWebEvent : PubSubEvent<int>
    {
    }
}
