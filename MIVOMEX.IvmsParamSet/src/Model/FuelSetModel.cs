/*
 * Parses a fuel configuration string into one FuelSetItemModel per device and writes the devices
 * back out as an INI-style section. LoadParams splits the comma-separated text into equal-sized
 * slices, one slice per entry containing "AlarmEnable", and hands each slice to a new device.
 * FormatParams joins the devices' output under the class's ParamBlock header. Unless all
 * parameters are requested, it subtracts every entry of the loaded text, so only changed entries
 * remain. If no entry is left, it drops the header too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using MIVOMEX.ParamSet.Utilities;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// FormatParams reads this class-level block name to build the "[Fuelset]" header line.
    /// </summary>
    [ParamBlock("Fuelset")]
    public class FuelSetModel : ModelBase, IOperateParams
    {
        /// <summary>
        /// Set only after a load reaches its end, so the early returns leave it false and a later
        /// call can still load.
        /// </summary>
        private bool _hasLoaded;
        /// <summary>
        /// Kept even when the text has no "AlarmEnable" entry, because the check comes after this
        /// assignment; FormatParams uses it as the baseline.
        /// </summary>
        private string _prevCfgStr;

        #region Constructor

        public FuelSetModel()
        {
            Devices = new List<FuelSetItemModel>();
        }

        #endregion Constructor

        #region Implements of interface IOperateParams

        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)return;
            _prevCfgStr = cfgStr;
            var lstBodyParams = cfgStr.Split(',').ToList();
            if (lstBodyParams.Count < 1) return;
            // Each device is assumed to have exactly one entry whose text contains "AlarmEnable",
            // so this count is the device count.
            var deviceAlarmEnableCount = lstBodyParams.Count(p => p.Contains("AlarmEnable"));
            if (deviceAlarmEnableCount == 0) return;
            // Integer division; with 13 entries and 3 devices each device gets 4 entries (0–3,
            // 4–7, 8–11) and entry 12 is never assigned.
            var itemParamsCount = (lstBodyParams.Count / deviceAlarmEnableCount);
            var sbItemPara = new StringBuilder();
            for (var i = 1; i <= deviceAlarmEnableCount; i++)
            {
                sbItemPara.Clear();
                var startIndex = itemParamsCount * (i - 1);
                for (var j = 0; j < itemParamsCount; j++)
                {
                    sbItemPara.Append(lstBodyParams[startIndex + j]);
                    sbItemPara.Append(",");
                }
                // Strips the comma appended after the slice's last entry.
                sbItemPara.Remove(sbItemPara.Length - 1, 1);
                var deviceStr = ResourceHelper.FindKey("Device");
                // Index is zero-based while the display name is numbered from 1, e.g. the "Device"
                // resource text followed by 1 for the first slice.
                var deviceItem = new FuelSetItemModel { Index = i - 1, DeviceName = string.Format("{0}{1}", deviceStr, i) };
                deviceItem.LoadParams(sbItemPara.ToString());
                Devices.Add(deviceItem);
            }
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var paramBlockAttr =
                GetType().GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault()
                    as ParamBlockAttribute;
            if (paramBlockAttr != null)
            {
                sb.AppendLine("[" + paramBlockAttr.ParamBlock + "]");
            }
            Devices.ForEach(c => { sb.Append(c.FormatParams(saveToMulti, saveAllParams)); });
            //去掉最后一个逗号
            sb.Remove(sb.Length - 1, 1).Append("\r\n").ToString();
            var currentCfgStr = sb.ToString();

            if (!saveAllParams)
            {
                // Each original entry is cut once, at its first match as a whole entry, so only
                // entries whose text differs from the loaded text remain. This depends on devices
                // formatting entries exactly as they were read.
                var lstStr = _prevCfgStr.Split(',').ToList();
                if (lstStr.Any())
                {
                    //删除重复的参数
                    lstStr.ForEach(s =>
                    {
                        // A whole-entry match stops a short entry such as "B=2" from being cut out
                        // of the middle of "AB=2".
                        var findIndex = IndexOfEntry(currentCfgStr, s);
                        if (findIndex < 0) return;
                        currentCfgStr = currentCfgStr.Remove(findIndex, s.Length);
                        // After the removal this index points at what followed the entry; a comma
                        // there is removed too, while "\r" is left so the line stays intact.
                        if (currentCfgStr[findIndex] == ',')
                        {
                            currentCfgStr = currentCfgStr.Remove(findIndex, 1);
                        }
                    });
                }
                var curBlock = "[" + paramBlockAttr.ParamBlock + "]";
                var curincludeHead = currentCfgStr.IndexOf(curBlock, StringComparison.Ordinal);
                // Finds the next section header after this one, or -1 when this block runs to the
                // end of the text.
                var curincludeNext = currentCfgStr.IndexOf("[", curincludeHead + 1, StringComparison.Ordinal);

                if (curincludeNext == -1)
                {
                    // No '=' left means every entry matched the loaded text, so the header and
                    // everything after it is removed.
                    if (!currentCfgStr.Substring(curincludeHead).Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(curincludeHead);
                    }
                }
                else
                {
                    if (!currentCfgStr.Substring(curincludeHead, curincludeNext - curincludeHead).Contains("="))
                    {
                        currentCfgStr = currentCfgStr.Remove(curincludeHead, curincludeNext - curincludeHead);
                    }
                }
            }

            // Clears any comma left directly before a line end once entries have been removed.
            currentCfgStr = currentCfgStr.Replace(",\r\n", "\r\n");

            return currentCfgStr;
        }


        public bool IsDataChanged()
        {
            // True when at least one device reports a change.
            return Devices.Count(c => c.IsDataChanged()) > 0;
        }

        /// <summary>
        /// Returns the first position where the entry stands alone, bounded by start of text, ','
        /// or '\n' on the left and end of text, ',' or '\r' on the right; an empty entry returns
        /// -1.
        /// </summary>
        private static int IndexOfEntry(string text, string entry)
        {
            var index = text.IndexOf(entry, StringComparison.Ordinal);
            while (index >= 0 && entry.Length > 0)
            {
                var end = index + entry.Length;
                var startOk = index == 0 || text[index - 1] == ',' || text[index - 1] == '\n';
                var endOk = end == text.Length || text[end] == ',' || text[end] == '\r';
                if (startOk && endOk) return index;
                // Resumes one character past a rejected hit, so overlapping occurrences are still
                // tried.
                index = text.IndexOf(entry, index + 1, StringComparison.Ordinal);
            }
            return -1;
        }

        #endregion Implements of interface IOperateParams

        #region Devices

        public List<FuelSetItemModel> Devices { get; set; }

        #endregion Devices
    }
}
