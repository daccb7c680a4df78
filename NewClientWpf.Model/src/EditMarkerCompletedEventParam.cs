/*
 * Carries a marker's id and radius, with latitude and longitude held as strings.
 */
namespace NewClientWpf.Model
{
    public class EditMarkerCompletedEventParam
    {
        public uint MarkerId { get; set; }
        public  uint Radius { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
    }
}
