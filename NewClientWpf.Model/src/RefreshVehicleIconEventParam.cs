/*
 * Event payload pairing an id with a vehicle icon index and an icon string.
 */
namespace NewClientWpf.Model
{
    public class RefreshVehicleIconEventParam
    {
        public int Id { get; set; }
        public int VehiIconIndex { get; set; }
        public string VehiIcon { get; set; }
    }
}
