using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The device and channel whose monitoring the audio panel started.
    /// </summary>
    public class StartMonitorFromPtzEvent : PubSubEvent<StopMonitorParamModel>
    {
    }
}
