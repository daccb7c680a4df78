namespace NewClientWpf.Model
{
    /// <summary>
    /// Map types of the map engine, as stored in the MAP/MAPTYPE setting (3, the default, is the
    /// Baidu map). The Baidu maps take BD-09 coordinates, the Chinese Google and the Amap maps
    /// GCJ-02, the others WGS-84.
    /// </summary>
    public enum MapType
    {
        MapType_GoogleCN = 0,
        MapType_Baidu = 3,
        MapType_Baidu2 = 4,
        MapType_Baidu3 = 5,
        MapType_Amap = 9,
        Amap = MapType_Amap,
        MapType_Google = 14,
        MapType_Google2 = 15,
        MapType_OpenStreetMap = 22,
        MapType_Amap2 = 26,
        TmapType_Normal = 30,
        TmapType_Earth = 31
    }
}
