/*
 * Plain record of three Int32 fields, laid out sequentially as 12 bytes.
 */
using System;

namespace NewClientWpf.Data
{
    public struct CMDMapMarker
    {
        public Int32 pMarker;
        public Int32 pLngLat;
        public Int32 nLngLatCount;
    }
}
