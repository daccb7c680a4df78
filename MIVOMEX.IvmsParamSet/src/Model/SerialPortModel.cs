/*
 * Holds one serial port's settings and moves them between a comma-separated "key = value" string
 * and typed properties. LoadParams splits the string, strips the port number from each key and
 * assigns matching properties by reflection. FormatParams walks the ParamBlock-tagged properties
 * whose names start with "Port" and writes them back with the port number restored. ThirdPlatIP
 * and ThirdPlatPort ride along: setting either to a non-empty value turns ShowIP on, and ShowIP
 * decides whether FormatParams appends them.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using MIVOMEX.ParamSet.CommonStructs;
using MIVOMEX.ParamSet.Utilities;
// ReSharper restore RedundantUsingDirective
#endregion

namespace MIVOMEX.ParamSet.Model
{
    public class SerialPortModel : ModelBase, Interface.IOperateParams
    {
        /// <summary>
        /// PortIndex must be set before LoadParams and FormatParams, since both use its digits to
        /// strip and rebuild key names.
        /// </summary>
        public int PortIndex { get; set; }
        public string PortName { get; set; }
        public int ShowIP
        {
            get { return _showIP; }
            set
            {
                Set(() => ShowIP, ref _showIP, value);
            }
        }

        [ParamBlock("SerialPort")]
        public string PortDeviceID
        {
            get { return _portDeviceID; }
            set { RaisePropertyChanged(() => PortDeviceID, ref _portDeviceID, value); }
        }

        [ParamBlock("SerialPort")]
        public string PortDeviceBaudrate
        {
            get { return _portDeviceBaudrate; }
            set { RaisePropertyChanged(() => PortDeviceBaudrate, ref _portDeviceBaudrate, value); }
        }

        [ParamBlock("SerialPort")]
        public string PortDeviceDatabit
        {
            get { return _portDeviceDatabit; }
            set { RaisePropertyChanged(() => PortDeviceDatabit, ref _portDeviceDatabit, value); }
        }

        [ParamBlock("SerialPort")]
        public string PortDeviceParity
        {
            get { return _portDeviceParity; }
            set { RaisePropertyChanged(() => PortDeviceParity, ref _portDeviceParity, value); }
        }

        [ParamBlock("SerialPort")]
        public string PortDeviceStopbit
        {
            // The stored value keeps its case and only reads are upper-cased, so a stored "one" is
            // returned, and formatted, as "ONE".
            get { return !string.IsNullOrEmpty(_portDeviceStopbit) ? _portDeviceStopbit.ToUpper() : _portDeviceStopbit; }
            set { RaisePropertyChanged(() => PortDeviceStopbit, ref _portDeviceStopbit, value); }
        }

        [ParamBlock("SerialPort")]
        public string ThirdPlatIP
        {
            get { return _thirdPlatIP; }
            set
            {
                RaisePropertyChanged(() => ThirdPlatIP, ref _thirdPlatIP, value);
                // Only a non-empty value switches ShowIP to 1; clearing the address leaves ShowIP
                // as it was, so the pair is still written.
                if (!string.IsNullOrEmpty(ThirdPlatIP))
                {
                    ShowIP = 1;
                }
            }
        }

        [ParamBlock("SerialPort")]
        public string ThirdPlatPort
        {
            get { return _thirdPlatPort; }
            set
            {
                RaisePropertyChanged(() => ThirdPlatPort, ref _thirdPlatPort, value);
                if (!string.IsNullOrEmpty(ThirdPlatPort))
                {
                    ShowIP = 1;
                }
            }
        }

        public void LoadParams(string cfgStr)
        {
            // Parsing runs once per instance; an empty string returns before _hasLoaded is set, so
            // a later non-empty call still loads.
            if (_hasLoaded)
            {
                return;
            }
            if (string.IsNullOrEmpty(cfgStr))
            {
                return;
            }
            var cfgs = cfgStr.Split(',').ToList();
            var keyValues = new Dictionary<string, string>();
            if (!cfgs.Any())
            {
                return;
            }
            cfgs.ForEach(s =>
            {
                // A segment without '=' maps its key to an empty value, and one with more than one
                // '=' is dropped. Keys lose the port number: with PortIndex 1,
                // "Port1DeviceBaudrate = 9600" becomes key "PortDeviceBaudrate" with value "9600".
                // A key that appears twice makes Dictionary.Add throw.
                var kv = s.Split('=');
                if (kv.Length == 1)
                {
                    keyValues.Add(kv.First().Replace(PortIndex.ToString(), "").Trim(), "");
                }
                else if (kv.Length == 2)
                {
                    keyValues.Add(kv.First().Replace(PortIndex.ToString(), "").Trim(), kv.Last().Trim());
                }
            });
            // Only public properties whose names equal a key are assigned, each receiving the
            // string value as is; keys with no matching property are ignored.
            GetType().GetProperties().ToList().ForEach(p =>
            {
                if (keyValues.ContainsKey(p.Name))
                {
                    p.SetValue(this, keyValues[p.Name]);
                }
            });
            _hasLoaded = true;
        }

        public string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            var cache = new Dictionary<string, List<PropertyInfo>>();
            GetType().GetProperties().ToList().ForEach(p =>
            {
                var paramBlockAttribute = p.GetCustomAttributes(typeof(ParamBlockAttribute), false).FirstOrDefault() as ParamBlockAttribute;
                // Requiring the "Port" prefix leaves ThirdPlatIP and ThirdPlatPort out of this
                // loop even though they carry the attribute; they are written separately below.
                if (paramBlockAttribute == null || string.IsNullOrEmpty(paramBlockAttribute.ParamBlock) || !p.Name.StartsWith("Port"))
                {
                    return;
                }
                if (cache.ContainsKey(paramBlockAttribute.ParamBlock))
                {
                    cache[paramBlockAttribute.ParamBlock].Add(p);
                }
                else
                {
                    var l = new List<PropertyInfo>
                    {
                        p
                    };
                    cache.Add(paramBlockAttribute.ParamBlock, l);
                }
            });
            // Renaming restores the index: with PortIndex 2, a PortDeviceBaudrate of "9600" is
            // written as "Port2DeviceBaudrate = 9600,". Empty values are skipped, and every entry
            // ends with a comma that the caller trims.
            var preFix = $"Port{PortIndex}";
            cache.ToList().ForEach(kv =>
            {
                kv.Value.ForEach(p =>
                {
                    var val = this.GetObjectPropertyValue(this, p.Name);
                    if (string.IsNullOrEmpty(val))
                    {
                        return;
                    }
                    sb.Append(p.Name.Replace("Port", preFix) + " = " + val + ",");
                });
            });
            // The third-party pair is appended whenever ShowIP is 1, even if one of the two values
            // is empty.
            if (ShowIP == 1)
            {
                sb.Append("ThirdPlatIP = " + ThirdPlatIP + ",ThirdPlatPort = " + ThirdPlatPort + ",");
            }
            return sb.ToString();
        }


        #region Data

        private bool _hasLoaded;
        private string _portDeviceBaudrate;
        private string _portDeviceDatabit;
        private string _portDeviceID;
        private string _portDeviceParity;
        private string _portDeviceStopbit;
        private int _showIP;
        private string _thirdPlatIP;
        private string _thirdPlatPort;

        #endregion Data
    }
}
