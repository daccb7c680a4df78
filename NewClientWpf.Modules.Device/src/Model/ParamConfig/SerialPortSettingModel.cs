using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Peripherals of the serial ports, the "[SerialPort]" block: one SerialPortModel for each
    /// "Port{n}DeviceID" entry.
    /// </summary>
    public class SerialPortSettingModel : BlockParamModel
    {
        private static readonly Regex PortKeyRegex = new Regex(@"^Port(\d+)DeviceID$");

        public SerialPortSettingModel() : base("SerialPort")
        {
            SerialPorts = new List<SerialPortModel>();
        }

        public List<SerialPortModel> SerialPorts { get; }

        public override void LoadParams(string cfgStr)
        {
            var loaded = Items.Any();
            base.LoadParams(cfgStr);
            if (loaded)
            {
                return;
            }
            foreach (var item in Items)
            {
                var match = PortKeyRegex.Match(item.Key);
                if (match.Success)
                {
                    SerialPorts.Add(new SerialPortModel(this, int.Parse(match.Groups[1].Value)));
                }
            }
        }
    }
}
