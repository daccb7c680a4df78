using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// A contact person of a student record: name and telephone.
    /// </summary>
    public struct ContactInfo_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szTelephone;
    }
}
