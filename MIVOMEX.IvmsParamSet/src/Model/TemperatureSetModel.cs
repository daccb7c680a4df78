using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Temperature alarms. Each alarm is sent as "{Name}Alarm", "{Name}AlarmType" and
    /// "{Name}AlarmValue"; a name "High{Sensor}" or "Low{Sensor}" is the high or low alarm of that
    /// sensor, any other name a sensor with one alarm. The other keys of the block, such as the
    /// unit, stay plain entries.
    /// </summary>
    [ParamBlock("TemperatureSet")]
    public class TemperatureSetModel : BlockParamModel
    {
        public TemperatureSetModel()
        {
            TempSensors = new List<TemperatureSensorModel>();
        }

        public List<TemperatureSensorModel> TempSensors { get; }

        public override void LoadParams(string cfgStr)
        {
            var loaded = Items.Any();
            base.LoadParams(cfgStr);
            if (loaded)
            {
                return;
            }
            foreach (var key in Items.Select(i => i.Key).Where(k => k.EndsWith("AlarmValue")).ToList())
            {
                var name = key.Substring(0, key.Length - "AlarmValue".Length);
                string level = null;
                var sensorName = name;
                if (name.StartsWith("High") && name.Length > 4)
                {
                    level = "HighTemperature";
                    sensorName = name.Substring(4);
                }
                else if (name.StartsWith("Low") && name.Length > 3)
                {
                    level = "LowTemperature";
                    sensorName = name.Substring(3);
                }
                var sensor = TempSensors.FirstOrDefault(s => s.SensorName == sensorName);
                if (sensor == null)
                {
                    sensor = new TemperatureSensorModel { SensorName = sensorName };
                    TempSensors.Add(sensor);
                }
                var item = new TemperatureAlarmItemModel
                {
                    ParamName = name,
                    Alias = level == null ? sensorName : ResourceHelper.FindKey(level)
                };
                item.LoadParams(cfgStr);
                sensor.AlarmItems.Add(item);
            }
        }

        /// <summary>
        /// The entries that are not written from an alarm.
        /// </summary>
        public override IEnumerable<ParamItemModel> GetEntries()
        {
            var alarmKeys = TempSensors.SelectMany(s => s.AlarmItems).SelectMany(a => new[] { a.ParamName + "Alarm", a.ParamName + "AlarmType", a.ParamName + "AlarmValue" }).ToList();
            return Items.Where(i => !alarmKeys.Contains(i.Key));
        }

        /// <summary>
        /// "[TemperatureSet]" with the changed alarms and entries, or all of them with
        /// saveAllParams.
        /// </summary>
        public override string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var alarms = TempSensors.SelectMany(s => s.AlarmItems).ToList();
            var sb = new StringBuilder();
            foreach (var item in GetEntries().Where(i => saveAllParams || i.IsDataChanged()))
            {
                sb.Append(item.Key + " = " + item.Value + ",");
            }
            foreach (var alarm in alarms.Where(a => saveAllParams || a.IsDataChanged()))
            {
                sb.Append(alarm.FormatParams(saveToMulti, saveAllParams));
            }
            if (sb.Length == 0)
            {
                return string.Empty;
            }
            return "[TemperatureSet]\r\n" + sb.ToString().TrimEnd(',') + "\r\n";
        }

        public override bool IsDataChanged()
        {
            return base.IsDataChanged() || TempSensors.SelectMany(s => s.AlarmItems).Any(a => a.IsDataChanged());
        }
    }
}
