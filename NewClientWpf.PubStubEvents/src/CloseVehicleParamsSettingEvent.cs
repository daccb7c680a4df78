using Prism.Events;

namespace NewClientWpf.PubStubEvents
{
    /// <summary>
    /// Closes the vehicle parameter setting dialog.
    /// </summary>
    public class CloseVehicleParamsSettingEvent : PubSubEvent<string>
    {
    }
}
