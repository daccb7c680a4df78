using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The track map finished loading.
    /// </summary>
    public class ReportMapHasInitializedEvent : PubSubEvent<bool>
    {
    }
}
