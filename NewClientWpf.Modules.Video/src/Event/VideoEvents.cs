/*
 * Defines Prism pub/sub event types for the video module: tile selection, full-screen and
 * layout-button toggles, play/stop with a string payload, and stream-mode changes.
 */
using NewClientWpf.Modules.Video.Manage;
using Prism.Events;

namespace NewClientWpf.Modules.Video.Event
{
    //full screen mode events
    public class SelectPlayEvent : PubSubEvent<int> { }
    public class FullScreenEvent : PubSubEvent<FullScreenModel> { }
    public class LayoutBtnClickEvent :PubSubEvent<bool>{ }


    public class DevPlayEvent : PubSubEvent<string> { }
    public class DevStopEvent : PubSubEvent<string> { }

    public class SetStreamModeEvent:PubSubEvent<int> { }
}
