using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// IntPtr makes the size 20 bytes in a 32-bit process and 24 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct QueryLonLatInfo_S
    {
        public double Longitude;
        public double Latitude;
        public IntPtr ParamData;
    }
}
