/*
 * Pair of 32-bit floats, 8 bytes, each with about seven significant digits.
 */
using System;

namespace NewClientWpf.Data
{
    public struct GPSLngLat_S
    {
        public Single Lng;
        public Single Lat;
    }
}
