using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSFile_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 244)]
        public byte[] szFile;
        public int nFileOffset;
        public int nChnMask;
        public int nAlarmInfo;
        public int nYear;
        public int nMonth;
        public int nDay;
        public int uiBegintime;
        public int uiEndtime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szDevIDNO;
        public int nChn;
        public int nFileLen;
        public int nFileType;
        public int nLocation;
        public int nSvrID;
    }
}
