using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// The alarm entries of one temperature sensor of the "[TemperatureSet]" block: the in-cabin
    /// sensor, the disk ("HDD") or an external sensor ("Ext{n}"). A value may hold commas
    /// ("TemperatureLowAlarm01=1,-55,alarm,true,..."): a piece without "=" belongs to the entry
    /// before it.
    /// </summary>
    public class TemperatureAlarmModel : ModelBase
    {
        private bool _hasLoaded;

        public TemperatureAlarmModel()
        {
            Items = new ObservableCollection<ParamItemModel>();
        }

        public string SensorName { get; set; }

        /// <summary>
        /// Key prefix of the sensor: empty for the in-cabin sensor, "HDD" or "Ext{n}".
        /// </summary>
        public string UnitAlias { get; set; }

        public string LowAlarmAlias { get; set; }

        public string HightAlarmAlias { get; set; }

        public List<KeyValueModel> LowAlarmTypeDataSource { get; set; }

        public List<KeyValueModel> HighAlarmTypeDataSource { get; set; }

        public ObservableCollection<ParamItemModel> Items { get; }

        /// <summary>
        /// Reads the entries of cfgStr that belong to this sensor; loads only once.
        /// </summary>
        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded || string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            _hasLoaded = true;
            ParamItemModel last = null;
            var entries = new List<ParamItemModel>();
            foreach (var piece in cfgStr.Split(','))
            {
                var index = piece.IndexOf('=');
                if (index > 0)
                {
                    last = new ParamItemModel { Key = piece.Substring(0, index).Trim(), Value = piece.Substring(index + 1).Trim() };
                    entries.Add(last);
                }
                else if (last != null)
                {
                    last.Value += "," + piece.Trim();
                }
            }
            foreach (var entry in entries.Where(e => IsOwnKey(e.Key)))
            {
                // A fresh item takes the whole value as the one loaded.
                Items.Add(new ParamItemModel { Key = entry.Key, Value = entry.Value });
            }
        }

        /// <summary>
        /// The entries that changed, or all with saveAllParams, joined by commas; an empty string
        /// when there is none.
        /// </summary>
        public string FormatParams(bool saveAllParams = false)
        {
            return string.Join(",", Items.Where(i => saveAllParams || i.IsDataChanged()).Select(i => i.Key + " = " + i.Value));
        }

        public new bool IsDataChanged()
        {
            return Items.Any(i => i.IsDataChanged());
        }

        /// <summary>
        /// An external sensor is handed all external entries and keeps those that name it
        /// ("Ext3...", not "Ext31...") or end with its number ("...Alarm03"); the count of
        /// external sensors belongs to none.
        /// </summary>
        private bool IsOwnKey(string key)
        {
            var ext = Regex.Match(UnitAlias ?? string.Empty, @"^Ext(\d+)$");
            if (!ext.Success)
            {
                return true;
            }
            var number = int.Parse(ext.Groups[1].Value);
            return Regex.IsMatch(key, $@"Ext{number}(\D|$)")
                   || (key.StartsWith("Ext") && !key.StartsWith("ExtTemperatureCnt") && Regex.IsMatch(key, $@"\D0*{number}$"));
        }
    }
}
