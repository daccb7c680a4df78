namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Marker kind of MarkerModel.MarkerType: 10 is a circle.
    /// </summary>
    public enum MarkerType_e
    {
        MT_CIRCLE = 10
    }
}
