using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct  GPSTrackDevCount_S
    {
        /// <summary>
        /// Info always carries 8 entries. Only the first nDevCount of them hold data.
        /// </summary>
        public Int32 nDevCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public GPSDevTrackCountInfo_S[] Info;
    }
}
