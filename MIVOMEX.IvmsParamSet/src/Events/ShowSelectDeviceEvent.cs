using MIVOMEX.ParamSet.Model;
using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Opens the device selection dialog.
    /// </summary>
    public class ShowSelectDeviceEvent : PubSubEvent<ShowSelectDeviceEventParam>
    {
    }
}
