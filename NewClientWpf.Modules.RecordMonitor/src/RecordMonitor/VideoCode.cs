namespace NewClientWpf.Modules.RecordMonitor
{
    /// <summary>
    /// DataObj.Code with ModuleInfo.Video.
    /// </summary>
    public enum VideoCode
    {
        /// <summary>A time dialog was cancelled.</summary>
        TryBeginPlayback = 1,
        /// <summary>
        /// A part of a file is to be downloaded: Obj is "begin,end" in seconds of the day,
        /// ExtendObj the VideoFileModel.
        /// </summary>
        TimeRecord = 2
    }
}
