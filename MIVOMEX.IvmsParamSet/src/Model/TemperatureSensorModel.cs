using System.Collections.Generic;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// One temperature sensor of the temperature alarm page with its high and low alarms.
    /// </summary>
    public class TemperatureSensorModel
    {
        public TemperatureSensorModel()
        {
            AlarmItems = new List<TemperatureAlarmItemModel>();
        }

        public string SensorName { get; set; }

        public List<TemperatureAlarmItemModel> AlarmItems { get; }
    }
}
