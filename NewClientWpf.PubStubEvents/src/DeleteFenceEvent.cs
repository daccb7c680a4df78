using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Id of a marker deleted from the track control panel.
    /// </summary>
    public class DeleteFenceEvent : PubSubEvent<uint>
    {
    }
}
