/*
 * Serial port number with its supported serial devices. The constructor creates the list empty, so
 * it is non-null until replaced.
 */
using System.Collections.Generic;

namespace NewClientWpf.Model
{
    public class SerialPortEntity
    {
        public SerialPortEntity()
        {
            SupportDevices = new List<SerialDeviceModel>();
        }
        public int PortNum { get; set; }

        public List<SerialDeviceModel> SupportDevices { get; set; }
    }
}
