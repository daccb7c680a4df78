using System.Runtime.InteropServices;

namespace NewClientWpf.Data
{
    /// <summary>
    /// One GPS and status sample of a vehicle. Longitude and latitude are integer millionths of a
    /// degree, speed is in tenths of km/h, mileage in metres, fuel in hundredths of a litre and
    /// HDOP in hundredths. uiStatus holds the four status words, and sTempSensor the four
    /// temperature sensors. The status properties read single bits of the status words: bit 0 of
    /// word 0 is the GPS fix, bit 1 ACC and bit 13 sleep; bits 20, 22, 23 and 24 of word 1 are
    /// operation, oil, electric and door lock.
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

        public uint GpsStatus => uiStatus[0] & 1;
        public uint AccStatus => uiStatus[0] >> 1 & 1;
        public uint SleepStatu => uiStatus[0] >> 13 & 1;
        public uint OperationState => uiStatus[1] >> 20 & 1;
        public uint OilStatus => uiStatus[1] >> 22 & 1;
        public uint ElectricStatus => uiStatus[1] >> 23 & 1;
        public uint DoorLockStatus => uiStatus[1] >> 24 & 1;
    }
}
