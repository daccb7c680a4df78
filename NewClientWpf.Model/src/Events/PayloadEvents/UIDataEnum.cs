namespace NewClientWpf.Model.Events.PayloadEvents
{
    /// <summary>
    /// Reports of the screens (DataObj.Code with DataEventEnum.UI).
    /// </summary>
    public enum UIDataEnum
    {
        /// <summary>The record search finished; Obj holds the files found.</summary>
        视频树View_加载视频结束 = 1
    }
}
