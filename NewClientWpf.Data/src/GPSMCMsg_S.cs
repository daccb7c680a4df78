using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// IntPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one. The six pParam slots and
    /// pMngCmdClass therefore change the record size, and the process bitness must match the native
    /// library it is passed to.
    /// </summary>
    public struct GPSMCMsg_S
    {
        public int nMsgType;
        public int nResult;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6, ArraySubType = UnmanagedType.SysUInt)]
        public IntPtr[] pParam;
        public IntPtr pMngCmdClass;
    }
}
