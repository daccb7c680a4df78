namespace NewClientWpf.Infrastructure.CommonStructs.AlarmBody
{
    /// <summary>
    /// Parameters (param id) of an overspeed alarm's extra information: the warning threshold.
    /// </summary>
    public enum VehiOverSpeedParams
    {
        Worning = 1
    }
}
