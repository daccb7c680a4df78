using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// With explicit layout and one field at offset 0, this struct has exactly the size and bytes
    /// of GPSMDVRInfo_S. Any field added later overlays it unless it is given a larger offset.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct MDVRInfo
    {
        [FieldOffset(0)]
        public GPSMDVRInfo_S gDVRInfo;
    }
}
