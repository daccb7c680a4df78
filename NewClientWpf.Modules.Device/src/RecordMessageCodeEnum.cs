namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// Messages of the local recording callback (FUNRecMsgCB nMsg); nParam is the record handle.
    /// </summary>
    public enum RecordMessageCodeEnum
    {
        RECORD_START = 1,
        RECORD_FILE,
        RECORD_FILE_ERROR,
        RECORD_DISK_ERROR,
        RECORD_DISK_FULL
    }
}
