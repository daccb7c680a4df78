namespace NewClientWpf.Model.Events.PayloadEvents
{
    /// <summary>
    /// Sender of a DataEvent (DataObj.Module). UI and NormalDataType are both 1: the record search
    /// results.
    /// </summary>
    public enum DataEventEnum
    {
        UI = 1,
        NormalDataType = 1,
        RecordList = 2,
        Play = 3,
        /// <summary>The record list opening files in the player (DataModule.RecordInfo).</summary>
        SpecialDataType = 2,
        /// <summary>Asks to add an FTP download task for the file in DataObj.Obj.</summary>
        CustomAddFTPTask = 19
    }
}
