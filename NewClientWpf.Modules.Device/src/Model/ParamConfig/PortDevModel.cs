using NewClientWpf.Model;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// A peripheral a serial port supports: its name, its id (Value), its default baud rate and
    /// whether it needs an IP address (ShowIp 1).
    /// </summary>
    public class PortDevModel : KeyValueModel
    {
        private string _baudRate;
        private int _showIp;

        public int ShowIp
        {
            get { return _showIp; }
            set { SetProperty(ref _showIp, value); }
        }

        public string BaudRate
        {
            get { return _baudRate; }
            set { SetProperty(ref _baudRate, value); }
        }
    }
}
