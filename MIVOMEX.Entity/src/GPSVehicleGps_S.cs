using System.Runtime.InteropServices;

namespace MIVOMEX.Entity
{
    /// <summary>
    /// One GPS and status sample of a vehicle. Longitude and latitude are integer millionths of a
    /// degree, speed is in tenths of km/h, mileage in metres, fuel in hundredths of a litre and
    /// HDOP in hundredths. uiStatus holds the four status words, and sTempSensor the four
    /// temperature sensors.
    /// </summary>
    public struct GPSVehicleGps_S
    {
        public GPSTime_S Time;
        public int Longitude;
        public int Latitude;
        public uint uiSpeed;
        public uint uiHangXiang;
        public int Altitude;
        public uint uiLiCheng;
        public uint uiYouLiang;
        public uint ParkTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public uint[] uiStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public short[] sTempSensor;
        public uint uiNetWorkType;
        public uint uiMapType;
        public int MapLongitude;
        public int MapLatitude;
        public uint uiOBDRpm;
        public uint uiOBDSpeed;
        public ushort HDOP;
        public byte SatNum;
        public byte ucReserve;
    }
}
