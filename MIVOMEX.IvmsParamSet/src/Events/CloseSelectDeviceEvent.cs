using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Closes the device selection dialog.
    /// </summary>
    public class CloseSelectDeviceEvent : PubSubEvent<string>
    {
    }
}
