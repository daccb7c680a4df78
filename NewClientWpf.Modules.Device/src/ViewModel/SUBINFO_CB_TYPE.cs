namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// nType codes of the device sub-information callback, the same codes as NetClientMsgType_L.
    /// </summary>
    public enum SUBINFO_CB_TYPE
    {
        TYPE_SINGLEDEVINFO_CB = NetClientMsgType_L.NCMT_RETURN_SUCCESS,
        TYPE_ERROR = NetClientMsgType_L.NCMT_RETURN_DOWN_FAILED,
        TYPE_COMPLETED = NetClientMsgType_L.NCMT_RETURN_DOWN_END,
        TYPE_DEVINFOSBJSONANDSUBJSON_CB = NetClientMsgType_L.NCMT_RETURN_DOWN_END_ALLDIEVICE_JSON
    }
}
