using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Expands the right side bar before a video is opened.
    /// </summary>
    public class ExpandRightSideBarEvent : PubSubEvent<bool>
    {
    }
}
