/*
 * Describes a serial port by number with the devices it can drive, each device keeping its serial
 * settings as strings and a flag for whether it needs an IP.
 */
using System.Collections.Generic;

namespace MIVOMEX.ParamSet.Model
{
    public class SerialPortEntity
    {
        public SerialPortEntity()
        {
            // Created here so devices can be added at once without a null check.
            SupportDevices = new List<SerialDeviceModel>();
        }

        public int PortNum { get; set; }
        public List<SerialDeviceModel> SupportDevices { get; set; }
    }

    public class SerialDeviceModel
    {
        public string Id { get; set; }
        public string Baudrate { get; set; }
        public string Name { get; set; }
        public string DataLen { get; set; }
        public string Parity { get; set; }
        public string StopBit { get; set; }
        public string FlowCtrl { get; set; }
        public bool RequiredIp { get; set; }
    }
}
