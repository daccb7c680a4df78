using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// The file type of a recording search (SFOpenSrchFile's file attribute): the file attribute
    /// codes of GpsFileAttributeType, 1 pictures, 2 recordings, 4 logs.
    /// </summary>
    public enum FILE_CONDITION
    {
        FILE_TYPE_GENERAL = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_JPEG,
        FILE_TYPE_RECORD = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_RECORD,
        FILE_TYPE_LOG = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_LOG
    }
}
