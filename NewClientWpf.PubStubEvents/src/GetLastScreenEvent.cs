using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Asks the video windows to redraw their last frame.
    /// </summary>
    public class GetLastScreenEvent : PubSubEvent<bool>
    {
    }
}
