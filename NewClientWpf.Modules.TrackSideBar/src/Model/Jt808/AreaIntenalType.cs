namespace NewClientWpf.Modules.TrackSideBar.Model.Jt808
{
    /// <summary>
    /// Area type sent in createAreaLine's areaType; a route line is the JT/T 808 polyline (4).
    /// </summary>
    public enum AreaIntenalType
    {
        AreaLineType = 4
    }
}
