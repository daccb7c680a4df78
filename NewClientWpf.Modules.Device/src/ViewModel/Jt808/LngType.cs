namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Longitude flag of a JT808 area or route point (0 east, 1 west).
    /// </summary>
    public enum LngType
    {
        EastLongitude = 0
    }
}
