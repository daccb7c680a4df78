using NewClientWpf.Model;
using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// The device and channel whose PTZ state is shown; an empty device id clears it.
    /// </summary>
    public class ShowPtzStatusEvent : PubSubEvent<SetPtzParam>
    {
    }
}
