using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Id of a device whose talkback stopped.
    /// </summary>
    public class StopAudioEvent : PubSubEvent<string>
    {
    }
}
