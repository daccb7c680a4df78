using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// New size of the track map window.
    /// </summary>
    public class TrackResizeMapEvent : PubSubEvent<ResizeMapModel>
    {
    }
}
