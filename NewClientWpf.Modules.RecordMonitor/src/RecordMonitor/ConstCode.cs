namespace NewClientWpf.Modules.RecordMonitor
{
    /// <summary>
    /// DataObj.Code of the record list's data events. RecordSearchResult comes from the record
    /// search side bar with DataEventEnum.NormalDataType (module 1, code 1); SendMediaSearch goes to
    /// the record player with DataEventEnum.SpecialDataType, which it reads as
    /// DataModule.RecordInfo / DataCode.RecordInfoOpenFile.
    /// </summary>
    public enum ConstCode
    {
        RecordSearchResult = 1,
        SendMediaSearch = 1
    }
}
