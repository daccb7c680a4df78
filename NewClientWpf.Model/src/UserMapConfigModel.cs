namespace NewClientWpf.Model
{
    /// <summary>
    /// The map a user last used: map type, centre, zoom and the tool options.
    /// </summary>
    public class UserMapConfigModel
    {
        public int MapType { get; set; }
        public int Longitude { get; set; }
        public int Latitude { get; set; }
        public int Zoom { get; set; }
        public bool ShowTool { get; set; }
        public bool ClickAble { get; set; }
    }
}
