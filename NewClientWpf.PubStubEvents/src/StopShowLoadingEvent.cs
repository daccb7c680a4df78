using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Ends a loading state; the add-marker dialog hides its busy indicator.
    /// </summary>
    public class StopShowLoadingEvent : PubSubEvent<string>
    {
    }
}
