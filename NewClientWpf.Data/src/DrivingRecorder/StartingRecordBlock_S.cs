/*
 * Byte-packed starting block of a record file. It has a nested UniqueIdentity_S inlined at offset
 * 74. Sizes sum to 2 + 32 + 6 + 4 + 20 + 10 + 35 + 14 + 16 + 17 + 6 + 2 + 6 + 32 + 16 = 218 bytes.
 * Each array, including those in the nested struct, must be allocated at its SizeConst length
 * before marshalling.
 */
using System;
using System.Runtime.InteropServices;
using NewClientWpf.Data.DrivingRecorder;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct StartingRecordBlock_S
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] StandardYear;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] FileName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] CreateTime;
        /// <summary>
        /// Sits at offset 40, which is 2 + 32 + 6.
        /// </summary>
        public UInt32 FileSize;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] FileTypeDesc;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] UndefinedData;
        /// <summary>
        /// Inlined as its own 35 bytes, not as a reference.
        /// </summary>
        public UniqueIdentity_S RecordIdentity;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
        public byte[] PlateNo;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] VehicleType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public byte[] VinCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] IdentificationSerialNum;
        /// <summary>
        /// At offset 162. Pack = 1 allows this unaligned position without padding.
        /// </summary>
        public UInt16 ImpulseCoefficient;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] InstallationTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] DataSummary;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] CheckSegment;
    }
}
