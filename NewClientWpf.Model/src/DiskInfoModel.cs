/*
 * Describes one disk entirely as strings, sizes included, so units and format are whatever the
 * code that fills it wrote.
 */
namespace NewClientWpf.Model
{
    public class DiskInfoModel
    {
        public string DiskName { get; set; }
        public string TotalSpace { get; set; }
        public string AvailableSpace { get; set; }
        public string DiskSerial { get; set; }
        public string DiskStatus { get; set; }
        public string DiskFileSys { get; set; }
        public string DiskType { get; set; }
    }
}
