namespace NewClientWpf.Modules.RecordMonitor
{
    /// <summary>
    /// DataObj.Module of the record dialogs' data events, apart from the modules the record
    /// search, list and player use (1, 2, 3) and the FTP task request (19).
    /// </summary>
    public enum ModuleInfo
    {
        Video = 4,
        Config = 5
    }
}
