using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.RecordMonitor
{
    /// <summary>
    /// File types of a record search (DataObj.CodeValue of the search result): the file attribute
    /// codes of GpsFileAttributeType that the search side bar passes to the server. The download
    /// list keeps them as VideoFileModel.DownTypeInt.
    /// </summary>
    public static class Gn6466CTable
    {
        public const int PICTURE_FILE_TYPE = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_JPEG;
        public const int MEDIA_FILE_TYPE = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_RECORD;
        public const int LOGINFO_FILE_TYPE = GpsFileAttributeType.GPS_FILE_ATTRIBUTE_LOG;
    }
}
