namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// nType codes of the add-line reply (FUNDownDataCB): the id the server gave (in pData), or failure.
    /// The end of the reply is ServerOption_e.MO_CMD_S_SUCCESS.
    /// </summary>
    public enum LocationAction_e
    {
        LOCATION_INFO_CMS_REPEAT = 1,
        LOCATION_INFOR_Failure = 2
    }
}
