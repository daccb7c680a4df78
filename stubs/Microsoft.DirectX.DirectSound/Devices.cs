// Stand-in for Managed DirectX DirectSound: the devices. There is no sound card behind them; one stand-in capture device is listed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.DirectX.DirectSound
{
    public class CaptureDevicesCollection : IEnumerable
    {
        private readonly List<DeviceInformation> _devices = new List<DeviceInformation>
        {
            new DeviceInformation { DriverGuid = Guid.Empty, Description = "Stand-in capture device (records silence)", ModuleName = string.Empty }
        };

        public int Count => _devices.Count;

        public DeviceInformation this[int index] => _devices[index];

        public IEnumerator GetEnumerator() => _devices.GetEnumerator();
    }

    public class Capture : IDisposable
    {
        public Capture()
        {
        }

        public Capture(Guid driverGuid)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Device : IDisposable
    {
        public Device()
        {
        }

        public Device(Guid driverGuid)
        {
        }

        public IntPtr Owner { get; private set; }

        public CooperativeLevel CooperativeLevel { get; private set; }

        public void SetCooperativeLevel(IntPtr owner, CooperativeLevel level)
        {
            Owner = owner;
            CooperativeLevel = level;
        }

        public void Dispose()
        {
        }
    }
}
