using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// A marker was saved.
    /// </summary>
    public class SaveMarkerEvent : PubSubEvent<string>
    {
    }
}
