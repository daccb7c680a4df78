using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSTrackInFenceInfo_S
    {
        public Int32 nDevID;
        public GPSTime_S BeginTime;
        public GPSTime_S EndTime;
        public Int32 nStartJingDu;
        public Int32 nStartWeiDu;
        public Int32 nEndJingDu;
        public Int32 nEndWeiDu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szRes;
    }
}
