using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// G-sensor alarms (speed-up, braking, turning, collision, roll-over...). Each key "{Name}Alarm"
    /// sent together with "{Name}AlarmType" and "{Name}AlarmValue" becomes one alarm row; the other
    /// keys of the block, such as GSensorType, stay plain entries.
    /// </summary>
    [ParamBlock("Gsensors")]
    public class SpeedupAlarmModel : BlockParamModel
    {
        public SpeedupAlarmModel()
        {
            AlarmItems = new List<SpeedupAlarmItemModel>();
        }

        public List<SpeedupAlarmItemModel> AlarmItems { get; }

        public override void LoadParams(string cfgStr)
        {
            var loaded = Items.Any();
            base.LoadParams(cfgStr);
            if (loaded)
            {
                return;
            }
            foreach (var key in Items.Select(i => i.Key).Where(k => k.EndsWith("Alarm")).ToList())
            {
                var name = key.Substring(0, key.Length - "Alarm".Length);
                if (GetValue(name + "AlarmType") == null || GetValue(name + "AlarmValue") == null)
                {
                    continue;
                }
                var item = new SpeedupAlarmItemModel
                {
                    Parent = this,
                    Alias = ResourceHelper.FindKey(name) ?? name,
                    MapRelation = new Dictionary<string, string>
                    {
                        { nameof(SpeedupAlarmItemModel.Enable), key },
                        { nameof(SpeedupAlarmItemModel.AlarmType), name + "AlarmType" },
                        { nameof(SpeedupAlarmItemModel.AlarmValue), name + "AlarmValue" }
                    }
                };
                item.LoadParams(cfgStr);
                AlarmItems.Add(item);
            }
        }

        /// <summary>
        /// The entries that are not written from an alarm row.
        /// </summary>
        public override IEnumerable<ParamItemModel> GetEntries()
        {
            var rowKeys = AlarmItems.SelectMany(a => a.MapRelation.Values).ToList();
            return Items.Where(i => !rowKeys.Contains(i.Key));
        }

        /// <summary>
        /// "[Gsensors]" with the changed rows and entries, or all of them with saveAllParams.
        /// </summary>
        public override string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            foreach (var item in GetEntries().Where(i => saveAllParams || i.IsDataChanged()))
            {
                sb.Append(item.Key + " = " + item.Value + ",");
            }
            foreach (var alarm in AlarmItems.Where(a => saveAllParams || a.IsDataChanged()))
            {
                sb.Append(alarm.FormatParams(saveToMulti, saveAllParams));
            }
            if (sb.Length == 0)
            {
                return string.Empty;
            }
            return "[Gsensors]\r\n" + sb.ToString().TrimEnd(',') + "\r\n";
        }

        public override bool IsDataChanged()
        {
            return base.IsDataChanged() || AlarmItems.Any(a => a.IsDataChanged());
        }
    }
}
