// Stand-in for Managed DirectX DirectSound: the devices. There is no sound card behind them; one stand-in capture device is listed.
using System;

namespace Microsoft.DirectX.DirectSound
{
    public class CaptureDevicesCollection
    {
        public int Count => 1;
    }

    public class Capture : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class Device : IDisposable
    {
        public void SetCooperativeLevel(IntPtr owner, CooperativeLevel level)
        {
        }

        public void Dispose()
        {
        }
    }
}
