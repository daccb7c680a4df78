namespace NewClientWpf.Data
{
    /// <summary>
    /// Payload of the taxi command that controls the vehicle. No caller fills a field of it; the binding passes it with its native size.
    /// </summary>
    public struct Data_SvrVehicleCtrl
    {
    }
}
