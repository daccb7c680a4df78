namespace NewClientWpf.Model.Enums
{
    /// <summary>
    /// Sender of a DataEvent as the record player reads DataObj.Module. The values are those of
    /// DataEventEnum, which the record screens send.
    /// </summary>
    public enum DataModule
    {
        /// <summary>The record list (DataEventEnum.RecordList).</summary>
        RecordInfo = 2,
        /// <summary>The record playback (DataEventEnum.Play).</summary>
        RecordPlay = 3
    }
}
