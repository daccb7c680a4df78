/*
 * Keeps one TimeIntervalModel per entry of EveryDay and the seven weekdays, each loaded from the
 * same config string. Saves them as two INI sections, TimeListOne and TimeListTwo, built from
 * every interval's matching list in that fixed order.
 */
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Commands;
using System.Windows;
using Prism.Events;
using MIVOMEX.Framework.Utilities;
using System.Xml.Serialization;
using System.Text;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// 时间预案
    /// </summary>
    public class RecordPlanModel : ModelBase, IOperateParams
    {
        public RecordPlanModel()
        {
            TimeIntervals = new List<TimeIntervalModel>();
        }

        private bool _hasLoaded;

        public List<TimeIntervalModel> TimeIntervals { get; }

        public void LoadParams(string cfgStr)
        {
            // Loads at most once; null or empty input leaves the list empty and the model
            // unloaded, so a later call can still fill it.
            if (_hasLoaded) return;

            if (string.IsNullOrEmpty(cfgStr)) return;
            new List<string>()
            {
                "EveryDay", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat", "Sun"
            }.ForEach(d =>
            {
                // Each of the eight entries gets its own model, so TimeIntervals ends with eight
                // items in this order.
                var timeIntervalModel = new TimeIntervalModel()
                {
                    Alias = d.FindKey(),
                    DayOfWeek = d
                };
                timeIntervalModel.LoadParams(cfgStr);
                TimeIntervals.Add(timeIntervalModel);
            });
            _hasLoaded = true;
        }


        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            StringBuilder stringBuilder = new StringBuilder();
            StringBuilder tempSb = new StringBuilder();
            TimeIntervals.ForEach(t =>
            {
                tempSb.Append(t.TimeListOne.FormatParams(saveToMulti, saveAllParams));
            });
            // A section header is written only when some interval produced text; the last
            // character of that text is dropped before the line break.
            if (tempSb.Length > 0)
            {
                stringBuilder.AppendLine("[TimeListOne]");
                stringBuilder.Append(tempSb);
                stringBuilder.Remove((stringBuilder.Length - 1), 1).Append("\r\n");
            }
            tempSb.Clear();
            TimeIntervals.ForEach(t =>
            {
                tempSb.Append(t.TimeListTwo.FormatParams(saveToMulti, saveAllParams));
            });
            if (tempSb.Length > 0)
            {
                stringBuilder.AppendLine("[TimeListTwo]");
                stringBuilder.Append(tempSb);
                stringBuilder.Remove((stringBuilder.Length - 1), 1).Append("\r\n");
            }


            return stringBuilder.ToString();
        }

        /// <summary>
        /// 判断数据是否已经发生了变更
        /// </summary>
        /// <returns></returns>
        public bool IsDataChanged()
        {
            // True as soon as any interval reports a change; false when the list is empty.
            return TimeIntervals.Count((ti) => ti.IsDataChanged()) > 0;
        }

    }



}
