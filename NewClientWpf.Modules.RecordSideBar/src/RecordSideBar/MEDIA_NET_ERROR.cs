namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// Return codes of the media library calls; 0 is success.
    /// </summary>
    public enum MEDIA_NET_ERROR
    {
        MEDIA_NET_ERR_SUCCESS = 0
    }
}
