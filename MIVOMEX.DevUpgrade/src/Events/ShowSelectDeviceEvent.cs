using MIVOMEX.DevUpgrade.Model;
using Prism.Events;

namespace MIVOMEX.DevUpgrade.Events
{
    /// <summary>
    /// Opens the device picker with the given options.
    /// </summary>
    public class ShowSelectDeviceEvent : PubSubEvent<ShowSelectDeviceEventParam>
    {
    }
}
