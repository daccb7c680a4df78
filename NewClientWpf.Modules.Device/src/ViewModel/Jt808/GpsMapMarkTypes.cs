namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Map marker types of the server's marker table (ConstDef.GPS_MAPMARKER_TYPE_*; 9 is a track).
    /// </summary>
    public enum GpsMapMarkTypes
    {
        GMTT_Rect = 2,
        GMTT_EleFence = 4,
        GMTT_Track = 9
    }
}
