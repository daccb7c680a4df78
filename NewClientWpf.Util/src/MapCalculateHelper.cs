using System;

namespace NewClientWpf.Util
{
    /// <summary>
    /// Turns a corner of a box drawn on the map into WGS-84, rounded outwards to a grid of
    /// 10^-digits degrees: down for the lower corner, up for the upper one.
    /// </summary>
    public static class MapCalculateHelper
    {
        public static double GetJingdu(int digits, double lng, double lat, bool isUpper)
        {
            ToWgs(lng, lat, out var wgsLng, out _);
            return RoundOut(wgsLng, digits, isUpper);
        }

        public static double GetWeidu(int digits, double lng, double lat, bool isUpper)
        {
            ToWgs(lng, lat, out _, out var wgsLat);
            return RoundOut(wgsLat, digits, isUpper);
        }

        private static void ToWgs(double lng, double lat, out double wgsLng, out double wgsLat)
        {
            wgsLng = lng;
            wgsLat = lat;
            PositionToAddressHelper.ConverBackGps(AppHelper.Instance.GetMapType(), lng, lat, ref wgsLng, ref wgsLat);
        }

        private static double RoundOut(double value, int digits, bool up)
        {
            var scale = Math.Pow(10, digits);
            return (up ? Math.Ceiling(value * scale) : Math.Floor(value * scale)) / scale;
        }
    }
}
