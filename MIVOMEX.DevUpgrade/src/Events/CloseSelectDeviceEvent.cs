using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Closes the open device picker.
    /// </summary>
    public class CloseSelectDeviceEvent : PubSubEvent<string>
    {
    }
}
