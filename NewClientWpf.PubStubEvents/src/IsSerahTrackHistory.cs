using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Tells whether the track screen shows a searched track (true) or a cleared one (false).
    /// </summary>
    public class IsSerahTrackHistory : PubSubEvent<bool>
    {
    }
}
