namespace NewClientWpf.Model.Events.PayloadEvents
{
    /// <summary>
    /// Reports of the record list (DataObj.Code with DataEventEnum.RecordList).
    /// </summary>
    public enum RecordListDataEnum
    {
        /// <summary>A recording of the list was opened; the player opens it (DataCode.RecordInfoOpenFile).</summary>
        RecordListItemDoubleClickEvent = 1
    }
}
