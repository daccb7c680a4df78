using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSMotionParam_S
    {
        /// <summary>
        /// Nine Int32 mask words, all of which must be supplied.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9, ArraySubType = UnmanagedType.I4)]
        public Int32[] nMask;
        public Int32 bEnable;//使能
        /// <summary>
        /// 0 is high sensitivity, 1 medium and 2 low. Higher numbers mean less sensitive.
        /// </summary>
        public Int32 nSensitive;//灵敏度 0高 1中 2低
    }
}
