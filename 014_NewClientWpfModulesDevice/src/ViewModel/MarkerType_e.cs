namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Marker kinds (MarkerModel.MarkerType): 1 point, 2 rectangle, 3 polygon, 4 line, 10 circle.
    /// </summary>
    public enum MarkerType_e
    {
        MT_POINT = 1,
        MT_RECTANGLE = 2,
        MT_POLYGON = 3,
        MT_LINE = 4,
        MT_CIRCLE = 10
    }
}
