using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSDEVGroup_S
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;
        public Int32 nParent;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szRemarks;
    }
}
