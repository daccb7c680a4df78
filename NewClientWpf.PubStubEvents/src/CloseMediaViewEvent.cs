using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the media (picture, audio or video) window.
    /// </summary>
    public class CloseMediaViewEvent : PubSubEvent<string>
    {
    }
}
