namespace NewClientWpf
{
    /// <summary>
    /// Speed units of the user preferences, as the MAP/SPEEDUNIT setting stores them (0 km/h,
    /// 1 mph, 2 knots).
    /// </summary>
    public enum Jt808SpeedUnit
    {
        Kmph = 0
    }
}
