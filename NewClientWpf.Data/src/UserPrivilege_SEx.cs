/*
 * Pairs a user type with a 4096-byte privilege buffer that marshals inline after it.
 */
using System.Runtime.InteropServices;
namespace NewClientWpf.Data
{
    public struct UserPrivilege_SEx
    {
        public int nUserType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
        public byte[] szPrivilege;
    }

}
