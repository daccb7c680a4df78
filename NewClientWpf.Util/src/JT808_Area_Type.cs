namespace NewClientWpf.Util
{
    /// <summary>
    /// Area kind in Param[0] of an area alarm; 1 to 4 are the JT808 fence shapes (JtFenceType).
    /// </summary>
    public enum JT808_Area_Type
    {
        JT808_AREA = 0,
        JT808_CIRCLE_AREA = 1,
        JT808_RECT_AREA = 2,
        JT808_POLYGON_AREA = 3,
        JT808_POLYLINE = 4,
    }
}
