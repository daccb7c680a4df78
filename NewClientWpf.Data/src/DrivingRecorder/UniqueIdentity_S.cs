/*
 * Byte-packed identity block of 7 + 16 + 3 + 4 + 2 + 3 = 35 bytes, embedded inline in
 * StartingRecordBlock_S.
 */
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UniqueIdentity_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] FactoryAuthCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] AuthProductModel;
        /// <summary>
        /// Three single-byte date parts, each limited to 0–255.
        /// </summary>
        public byte ProductYear;
        public byte ProductMonth;
        public byte ProductDay;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] SerialNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Manufactcher;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] ProductModel;
    }
}
