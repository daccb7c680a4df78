using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// The record type of the JT/T 1078 calendar search: normal recordings (GpsFileType.Normal).
    /// </summary>
    public enum REC_TYPE
    {
        REC_NORMAL = GpsFileType.Normal
    }
}
