/*
 * Six-byte packed header: four single bytes followed by an Int16. It has the same layout as
 * RecordBlockDefineSeg_S.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data.DrivingRecorder
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DefineSegment_S
    {
        public byte SynB1;
        public byte SynB2;
        public byte MFmt;
        public byte SFmt;
        /// <summary>
        /// With Pack = 1 this starts at offset 4, and as an Int16 it holds at most 32767.
        /// </summary>
        public Int16 BlockSize;
    }
}
