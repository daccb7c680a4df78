using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSDEVUpgradeFile_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] szVersion;
        public int nDevType;
        public int nFileLength;
    }
}
