/*
 * Builds the SerialPort section's list of per-port models from one configuration string and writes
 * them back. LoadParams cuts the string into one slice per port index and hands each slice to a
 * new SerialPortModel. FormatParams emits a "[SerialPort]" header from the class attribute,
 * followed by every port's entries on a single line.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Interface;
using System.Text;
// ReSharper restore RedundantUsingDirective
#endregion

namespace MIVOMEX.ParamSet.Model
{
    using MIVOMEX.ParamSet.Utilities;

    [ParamBlock("SerialPort")]
    public class SerialPortSettingModel : ModelBase, IOperateParams
    {
        #region Interface Implementations

        public void LoadParams(string cfgStr)
        {
            if (string.IsNullOrEmpty(cfgStr) || _hasLoaded)
            {
                return;
            }
            _prevCfgStr = cfgStr; //保存原始配置串，用来判断配置是否修改
            var portLength = SerialPortHelper.Instance.SerialPorts.Count; //获取串口数量
            var portName = ResourceHelper.FindKey("SerialPort"); //获取串口名前缀
            // The bound is inclusive, so indices 0 through the helper's port count are tried. Each
            // slice runs from "Port{i}" up to the first "Port{i+1}": for "Port0DeviceID =
            // a,Port1DeviceID = b", index 0 gets "Port0DeviceID = a," and index 1, with no "Port2"
            // present, gets the rest of the string. Indices that are not found are skipped.
            for (var i = 0; i <= portLength; i++)
            {
                var start = cfgStr.IndexOf($"Port{i}", System.StringComparison.Ordinal);
                var end = cfgStr.IndexOf($"Port{i + 1}", System.StringComparison.Ordinal); //找到后-1则没找到
                if (start >= 0)
                {
                    var subCfgStr = end > 0 ? cfgStr.Substring(start, end - start) : cfgStr.Substring(start);
                    var p = new SerialPortModel
                    {
                        PortIndex = i,
                        PortName = $"{portName}{i}"
                    };
                    p.LoadParams(subCfgStr);
                    SerialPorts.Add(p);
                }
            }
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var sectionAttr = GetType().GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
            if (sectionAttr != null)
            {
                sb.AppendLine("[" + sectionAttr.ParamBlock + "]");
            }
            SerialPorts.ForEach(c =>
            {
                sb.Append(c.FormatParams(saveToMulti, saveAllParams));
            });
            // Drops the final character, normally the last entry's trailing comma, and ends the
            // line; the Replace then strips any comma still left before a line break.
            sb.Remove(sb.Length - 1, 1).Append("\r\n").ToString();
            return sb.ToString().Replace(",\r\n", "\r\n");
        }

        #endregion

        #region Properties

        public List<SerialPortModel> SerialPorts { get; }

        #endregion Properties

        #region Operations
        public bool IsDataChanged()
        {
            // The section counts as changed if any port reports a change.
            return SerialPorts.Count(c => c.IsDataChanged()) > 0;
        }
        public SerialPortSettingModel()
        {
            // The list is created once here, and LoadParams only adds to it.
            SerialPorts = new List<SerialPortModel>();
        }

        #endregion Operations

        #region Data
        private bool _hasLoaded;

        private string _prevCfgStr;

        #endregion Data
    }
}
