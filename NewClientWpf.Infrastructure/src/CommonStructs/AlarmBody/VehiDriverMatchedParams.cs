namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Parameters (param id) of a driver-matched alarm's extra information.
    /// </summary>
    public enum VehiDriverMatchedParams
    {
        DriverMatchedInfo = 1
    }
}
