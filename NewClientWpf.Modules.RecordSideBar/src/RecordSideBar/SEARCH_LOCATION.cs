namespace NewClientWpf.Modules.RecordSideBar
{
    /// <summary>
    /// Where a recording search looks, in the numbering of the side bar's search: 1 the device
    /// (through the platform), 2 the storage server.
    /// </summary>
    public enum SEARCH_LOCATION
    {
        SEARCH_LOCATION_PLATFORM = 1,
        SEARCH_LOCATION_REMOTESERVER = 2
    }
}
