namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Latitude flag of a JT808 area or route point (0 north, 1 south).
    /// </summary>
    public enum LatType
    {
        NorthLatitude = 0
    }
}
