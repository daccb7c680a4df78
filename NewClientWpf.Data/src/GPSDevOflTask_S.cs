using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSDevOflTask_S
    {
        public int nID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szDevIDNO;
        public int nFileType;
        public int nFileID;
        public SYSTEMTIME dtCreate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szReserve;
    }
}
