using Prism.Events;

namespace NewClientWpf.Modules.Video.Event
{
    /// <summary>
    /// A live video window closed its stream by itself: it played longer than the auto-close
    /// time, or its link stayed down longer than the disconnect time.
    /// </summary>
    public class VideoAutoCloseEvent : PubSubEvent<VideoAutoCloseEventParam> { }
}
