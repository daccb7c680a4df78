using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Date and time settings: formats, time zone, summer time, NTP servers, power and screen
    /// timers.
    /// </summary>
    [ParamBlock("DateTimeSet")]
    public class DateAndTimeModel : BlockParamModel
    {
    }
}
