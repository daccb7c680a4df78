namespace NewClientWpf.Data
{
    public struct GPSVehicleTrack_S
    {
        public int nType;
        public GPSVehicleAlarm_S Alarm;
    }
}
