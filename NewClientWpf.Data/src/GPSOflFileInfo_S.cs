using System;

namespace NewClientWpf.Data
{
    public struct GPSOflFileInfo_S
    {
        public Int32 nID;
        /// <summary>
        /// Embeds the whole GPSFile2SvrMD5Ex_S, including its one-byte char fields. Its size
        /// changes if that struct changes.
        /// </summary>
        public GPSFile2SvrMD5Ex_S FileInfo;
        public Int32 nSvrID;
        public SYSTEMTIME dtUploaded;
    }
}
