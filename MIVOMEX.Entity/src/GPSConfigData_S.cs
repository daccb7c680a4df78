using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// The data block of a map transport record: nLength valid bytes in cData, laid out like the
    /// server's binary marker data.
    /// </summary>
    public struct GPSConfigData_S
    {
        public int nLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] cData;
    }
}
