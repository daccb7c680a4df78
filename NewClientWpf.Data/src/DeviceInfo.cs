using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// The device block of a vehicle-device relation. Like MDVRInfo, it has the size and bytes of
    /// GPSMDVRInfo_S, read through gDVRInfo.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct DeviceInfo
    {
        [FieldOffset(0)]
        public GPSMDVRInfo_S gDVRInfo;
    }
}
