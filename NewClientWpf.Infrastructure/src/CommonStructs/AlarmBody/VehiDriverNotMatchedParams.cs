namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Parameters (param id) of a driver-not-matched alarm's extra information.
    /// </summary>
    public enum VehiDriverNotMatchedParams
    {
        DriverNotMatchedInfo = 1
    }
}
