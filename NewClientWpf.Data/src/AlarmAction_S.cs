/*
 * Fixed record of one alarm's action settings, marshalled with the default sequential layout
 * because it has no StructLayout attribute. The Int16 pairs keep each following int on a 4-byte
 * boundary. DevArmAction_S embeds it once per alarm kind.
 */
using System;
using System.Runtime.InteropServices;



namespace NewClientWpf.Data
{
    public struct AlarmAction_S
    {
        public int A_Type;

        public int V_Video;

        public int V_Channel;

        public int V_Stream;

        public int A_Audio;

        /// <summary>
        /// Marshalled inline as 32 bytes, so the array must be allocated with 32 elements before
        /// the struct is marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] A_Wav;

        public int A_Count;

        public int T_ShowTip;

        public int C_CenterMap;

        public int A_AlarmVideo;

        public Int16 A_AlarmVideoCount;

        public Int16 sReserve1;

        public int A_VideoAutoClose;

        public Int16 A_VideoCloseSecond;

        public Int16 sReserve2;

        /// <summary>
        /// Trailing 20 inline bytes; allocate 20 elements before marshalling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] Reserve;
    }
}
