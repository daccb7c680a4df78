using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The search of vehicles in the current map area finished.
    /// </summary>
    public class SearchCurrentCompletedEvent : PubSubEvent<bool>
    {
    }
}
