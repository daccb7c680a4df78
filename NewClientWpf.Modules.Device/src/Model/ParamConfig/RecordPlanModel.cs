/*
 * Holds a record plan as eight day entries, EveryDay then Mon through Sun, each a
 * TimeIntervalModel filled from the same configuration text. FormatParams gathers every entry's
 * TimeListOne output under one [TimeListOne] section and its TimeListTwo output under
 * [TimeListTwo], and IsDataChanged is true when any entry reports a change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using NewClientWpf.Modules.Device.Interface;
using NewClientWpf.Util;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    public class RecordPlanModel : ModelBase, IOperateParams
    {
        public RecordPlanModel()
        {
            TimeIntervals = new List<TimeIntervalModel>();
        }

        /// <summary>
        /// Set only after a non-empty load, so a repeated LoadParams call cannot append a second
        /// set of eight entries to TimeIntervals.
        /// </summary>
        private bool _hasLoaded;

        public List<TimeIntervalModel> TimeIntervals { get; }

        public void LoadParams(XmlNode doc)
        {
        }

        public void LoadParams(string cfgStr)
        {
            if (_hasLoaded)
            {
                return;
            }

            // Empty text returns before _hasLoaded is set, so a later call with real text still
            // loads.
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }

            var days = new List<string>() { "EveryDay", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun" };

            days.ForEach(d =>
            {
                var timeInterval = new TimeIntervalModel
                {
                    Alias = ResourceHelper.FindKey(d),
                    DayOfWeek = d
                };
                timeInterval.LoadParams(cfgStr);
                TimeIntervals.Add(timeInterval);
            });

            _hasLoaded = true;
        }

        public string FormatParams(bool saveAllParams = false)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempSb = new StringBuilder();
            TimeIntervals.ForEach(t =>
            {
                tempSb.Append(t.TimeListOne.FormatParams(saveAllParams));
            });

            if (tempSb.Length > 0)
            {
                sb.AppendLine("[TimeListOne]");
                sb.Append(tempSb);
                // Drops the last character the entries emitted and ends the section with CRLF;
                // when no entry emitted anything, the whole section, header included, is left out.
                sb.Remove(sb.Length - 1, 1).Append("\r\n");
            }

            // tempSb is reused for the second section, so without clearing it the TimeListOne text
            // would repeat under [TimeListTwo].
            tempSb.Clear();

            TimeIntervals.ForEach(t =>
            {
                tempSb.Append(t.TimeListTwo.FormatParams(saveAllParams));
            });

            if (tempSb.Length > 0)
            {
                sb.AppendLine("[TimeListTwo]");
                sb.Append(tempSb);
                sb.Remove(sb.Length - 1, 1).Append("\r\n");
            }

            return sb.ToString();
        }

        public bool IsDataChanged()
        {
            return TimeIntervals.Count(ti => ti.IsDataChanged()) > 0;
        }
    }
}
