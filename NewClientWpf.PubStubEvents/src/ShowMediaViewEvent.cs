using NewClientWpf.Infrastructure;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Opens the media window for a picture, audio or video.
    /// </summary>
    public class ShowMediaViewEvent : PubSubEvent<MediaViewModel>
    {
    }
}
