namespace NewClientWpf.Modules.RecordMonitor
{
    /// <summary>
    /// DataObj.Code with ModuleInfo.Config.
    /// </summary>
    public enum ConfigCode
    {
        /// <summary>The device's main board reply, a comma-separated list in Obj.</summary>
        MainBoardResp = 1
    }
}
