namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// Sources handed to the media library when a search is opened: APP goes where the device
    /// location (1) goes, for the calendar and dat searches of an online device; RECLINKRECORD is
    /// the download type of the talkback recordings kept by the linkage subsystem.
    /// </summary>
    public enum STREAM_TYPE
    {
        MEDIA_STREAM_TYPE_APP = 1,
        MEDIA_STREAM_TYPE_RECLINKRECORD = 2
    }
}
