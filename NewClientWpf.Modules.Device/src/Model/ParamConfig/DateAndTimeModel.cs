namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Date and time settings: formats, time zone, summer time, time source, power and screen
    /// timers, the "[DateTimeSet]" block.
    /// </summary>
    public class DateAndTimeModel : BlockParamModel
    {
        public DateAndTimeModel() : base("DateTimeSet")
        {
        }
    }
}
