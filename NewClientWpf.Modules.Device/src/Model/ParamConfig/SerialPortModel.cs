namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One serial port of the "[SerialPort]" block: the "Port{n}..." entries of its model.
    /// </summary>
    public class SerialPortModel
    {
        private readonly BlockParamModel _owner;

        public SerialPortModel(BlockParamModel owner, int portIndex)
        {
            _owner = owner;
            PortIndex = portIndex;
        }

        /// <summary>
        /// Port number as the keys carry it, counting from 1.
        /// </summary>
        public int PortIndex { get; }

        /// <summary>
        /// Id of the peripheral on the port.
        /// </summary>
        public string PortDeviceID
        {
            get { return _owner.GetValue($"Port{PortIndex}DeviceID"); }
            set { _owner.SetValue($"Port{PortIndex}DeviceID", value); }
        }

        public string PortDeviceBaudrate
        {
            get { return _owner.GetValue($"Port{PortIndex}DeviceBaudrate"); }
            set { _owner.SetValue($"Port{PortIndex}DeviceBaudrate", value); }
        }
    }
}
