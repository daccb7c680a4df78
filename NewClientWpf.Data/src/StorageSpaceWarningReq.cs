/*
 * Storage warning request marshalled with default sequential layout and the default ANSI character
 * set.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct StorageSpaceWarningReq
    {
        /// <summary>
        /// Inline buffer of 40 characters. A longer string is cut to leave room for the terminating
        /// null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public String SzServerName;
        public UInt32 FreeMb;
        public UInt32 TotalMb;
        public UInt16 WarningRatio;
        /// <summary>
        /// Marshalled as a one-byte ANSI character under the default character set.
        /// </summary>
        public char Disk;
    }
}
