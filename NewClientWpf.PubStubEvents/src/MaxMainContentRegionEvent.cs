using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Maximizes the main content region (true) or restores the normal layout.
    /// </summary>
    public class MaxMainContentRegionEvent : PubSubEvent<bool>
    {
    }
}
