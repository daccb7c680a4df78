/*
 * Plain record pairing an index id with a device id and name.
 */
namespace NewClientWpf.Modules.TrackSideBar.Model
{
    public class BindDeviceRecord
    {
        public uint IndexId { get; set; }

        public string DevId { get; set; }

        public string DevName { get; set; }
    }
}
