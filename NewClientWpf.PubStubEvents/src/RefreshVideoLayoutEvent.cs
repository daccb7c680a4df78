using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Layout type the video view switches to.
    /// </summary>
    public class RefreshVideoLayoutEvent : PubSubEvent<int>
    {
    }
}
