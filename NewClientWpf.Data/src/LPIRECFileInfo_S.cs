using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// One file found by a local recording search (the FUNSearchData callback of
    /// RecCtrlApiLib): path, device, channel, day, begin and end as seconds of the day, length
    /// and recording type, laid out like GPSFile_S.
    /// </summary>
    public struct LPIRECFileInfo_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szFile;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        public int nChn;
        public int nYear;
        public int nMonth;
        public int nDay;
        public int uiBegintime;
        public int uiEndtime;
        public int nFileLen;
        public int nRecType;
    }
}
