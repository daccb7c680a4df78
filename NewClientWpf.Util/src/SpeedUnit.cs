namespace NewClientWpf.Util
{
    /// <summary>
    /// Speed unit setting: 0 km/h, 1 mph, 2 knots (CommonHelper.ConvertBySpeedUnit).
    /// </summary>
    public enum SpeedUnit
    {
        Kilometers = 0,
        MilePerHour = 1,
        Knots = 2,
    }
}
