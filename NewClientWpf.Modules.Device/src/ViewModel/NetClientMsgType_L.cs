namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// nType codes of the client library's device sub-information callback: one record, failure, end,
    /// and the JSON of all devices ([int32 length][UTF-8 text]).
    /// </summary>
    public enum NetClientMsgType_L
    {
        NCMT_RETURN_SUCCESS = 1,
        NCMT_RETURN_DOWN_FAILED = 2,
        NCMT_RETURN_DOWN_END = 3,
        NCMT_RETURN_DOWN_END_ALLDIEVICE_JSON = 4
    }
}
