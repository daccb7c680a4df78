namespace NewClientWpf.Modules.TrackSideBar.Model.Jt808
{
    /// <summary>
    /// Marker type of the vertex highlighted on the route map: a point marker (1).
    /// </summary>
    public enum MarkerIntenalType
    {
        AreaVertexType = 1
    }
}
