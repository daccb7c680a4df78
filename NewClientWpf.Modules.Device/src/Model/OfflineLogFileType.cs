namespace NewClientWpf.Modules.Device.Model
{
    /// <summary>
    /// File types of upgrade history records whose file can be downloaded: the main program and
    /// the map file.
    /// </summary>
    public enum OfflineLogFileType
    {
        Master = 2,
        MapFile = 10
    }
}
