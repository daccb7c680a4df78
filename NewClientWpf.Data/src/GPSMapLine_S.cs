using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// Each ByValTStr here is an inline buffer of 110000 characters, so the record carries two such
    /// buffers plus the marker. A longer string is cut to 109999 characters followed by a
    /// terminator.
    /// </summary>
    public struct GPSMapLine_S
    {
        public GPSMapMarker_S Marker;
        /// <summary>
        /// Holds the longitudes of the line as text. It is paired by position with szWeiDu.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 110000)]
        public String szJingDu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 110000 )]
        public String szWeiDu;
    }
}
