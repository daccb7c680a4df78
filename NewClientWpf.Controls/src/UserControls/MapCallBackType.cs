namespace NewClientWpf.Controls.UserControls
{
    /// <summary>
    /// Marker callback type with which the map engine reports a click on the map-centre marker;
    /// the third string then carries the zoom level. Its number lies outside the types the
    /// marker callback handles by number.
    /// </summary>
    public enum MapCallBackType
    {
        MakerClick = 6
    }
}
