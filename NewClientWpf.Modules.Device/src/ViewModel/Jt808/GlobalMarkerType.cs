namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Marker types of the map markers (FenceType values).
    /// </summary>
    public enum GlobalMarkerType
    {
        Polyline = 4
    }
}
