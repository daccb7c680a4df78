using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// The file attribute of the calendar search, which looks for days with recordings.
    /// </summary>
    public enum RECORD_SEARCH_TYPE
    {
        RECORD_SEARCH = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_RECORD
    }
}
