/*
 * Lays out a login request as fixed-size fields that marshal in declared order, since C# structs
 * default to sequential layout.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct ClientLoginLoginReq_S
    {
        /// <summary>
        /// Marshals inline as exactly 32 bytes, so an array of any other length makes marshaling
        /// throw.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szCompany;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szUsr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szPwd;
        public int nTYpe;
        public int nSubVersion;
        /// <summary>
        /// This field is a single byte, so default packing pads after it to start the next int on a
        /// four-byte boundary.
        /// </summary>
        public byte cPwdType;
        public int nInternalVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
        public byte[] szReserve;
    }

}
