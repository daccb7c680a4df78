using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Closes the parameter window, which ends the tool.
    /// </summary>
    public class CloseVehicleParamsSettingEvent : PubSubEvent<string>
    {
    }
}
