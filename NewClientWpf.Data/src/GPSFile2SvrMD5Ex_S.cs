using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSFile2SvrMD5Ex_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szFileName;
        public int nFileLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szMd5;
        public int nFileType;
        /// <summary>
        /// With the default Ansi character set, each char here marshals as a single byte even
        /// though a managed char is 2 bytes. Marshal.SizeOf counts them as 1 each.
        /// </summary>
        private readonly char nProtocol;
        public char nFactoryType;
        public char nDevType;
        public byte nDevSubType;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 116)]
        public byte[] szParam;//乘客机升级中使用后，被保存固件信息到设备记忆
    }
}
