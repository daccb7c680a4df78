using Prism.Events;

namespace MIVOMEX.ParamSet.Events
{
    /// <summary>
    /// Closes the save-to-several-devices dialog.
    /// </summary>
    public class CloseVehicleSettingSaveToMultiViewEvent : PubSubEvent<string>
    {
    }
}
