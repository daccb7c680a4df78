using NewClientWpf.Modules.Device.ViewModel;
using Prism.Events;

namespace NewClientWpf.Modules.Device.Events
{
    /// <summary>
    /// Asks the map to show the vehicle of a talk-back request.
    /// </summary>
    public class LocateTalkBackDeviceInMapEvent : PubSubEvent<TalkBackViewModel>
    {
    }
}
