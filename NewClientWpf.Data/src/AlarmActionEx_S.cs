using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// The extended alarm action of one alarm type: the masks of the channels to show, record and
    /// snapshot, the alarm sound, counts and times, and the action bits in cSetBit (bit 0 video,
    /// 1 audio, 2 tip, 3 centre map, 4 linked video, 5 video auto close, 6 snapshot).
    /// A_Wav and Reserve are allocated at their full size when the struct is created.
    /// </summary>
    public struct AlarmActionEx_S
    {
        public AlarmActionEx_S()
        {
            A_Wav = new byte[32];
            Reserve = new byte[16];
        }

        public int A_Type;
        public int A_Count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] A_Wav;
        public int V_Channel;
        public int R_Channel;
        public int C_Channel;
        public Int16 A_AlarmVideoCount;
        public Int16 A_VideoCloseSecond;
        public Int16 C_Count;
        public Int16 C_TimeInterval;
        public byte V_Stream;
        public byte cSetBit;
        public byte cSetBitEx;
        public byte cReserve;
        public Int16 sReserve1;
        public Int16 sReserve2;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Reserve;
    }
}
