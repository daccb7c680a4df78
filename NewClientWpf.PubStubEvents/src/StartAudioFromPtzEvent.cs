using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Id of a device whose talkback the audio panel started.
    /// </summary>
    public class StartAudioFromPtzEvent : PubSubEvent<string>
    {
    }
}
