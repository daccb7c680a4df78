using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Id of a device whose talkback the map menu starts.
    /// </summary>
    public class StartAudioFromMapMenuEvent : PubSubEvent<string>
    {
    }
}
