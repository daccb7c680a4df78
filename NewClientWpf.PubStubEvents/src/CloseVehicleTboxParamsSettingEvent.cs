using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the T-BOX parameter setting dialog.
    /// </summary>
    public class CloseVehicleTboxParamsSettingEvent : PubSubEvent<string>
    {
    }
}
