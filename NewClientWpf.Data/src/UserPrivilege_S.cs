/*
 * User type followed by a 1024-byte privilege buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct UserPrivilege_S
    {
        public Int32 nUserType;

        /// <summary>
        /// Allocate exactly 1024 elements before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] szPrivilege;
    }
}
