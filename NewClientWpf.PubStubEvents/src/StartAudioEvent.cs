using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Starts or stops talkback with a vehicle.
    /// </summary>
    public class StartAudioEvent : PubSubEvent<StartAudioEventParam>
    {
    }
}
