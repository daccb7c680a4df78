namespace NewClientWpf.Model.EnumDefine
{
    /// <summary>
    /// Icon status of a point of an alarm track on the map, in the vehicle status codes the map
    /// takes (1 offline, 3 alarm).
    /// </summary>
    public enum VehicleWorkStatus
    {
        Offline = 1,
        AlarmAnaylyse = 3
    }
}
