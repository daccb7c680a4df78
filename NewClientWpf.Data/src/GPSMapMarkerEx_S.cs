/*
 * Marker description marshalled with default sequential layout and natural alignment.
 * nExtinguisherNum lands at offset 126 and szReserve ends at 196.
 */
using System;
using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    public struct GPSMapMarkerEx_S
    {
        public Int32 nID;
        public int nMarkerType;
        public int nType;
        public int nCreate;
        public int bShare;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] szName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] szColor;


        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szRemark;

        public UInt16 nExtinguisherNum;
        public UInt16 nMapType;
        public byte nUpdate;
        public byte cWIFIAttr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szReserve;
        /// <summary>
        /// The byte at offset 196 is followed by three padding bytes, so nRadius lands at 200. The
        /// total size is 208.
        /// </summary>
        public byte ucMapZoomLevel;
        public UInt32 nRadius;
        public UInt32 nLngLatCount;
    }
}
