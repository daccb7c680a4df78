namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// Messages of the live-view callback of the media library (FUNRealMsgCB nMsg).
    /// </summary>
    public enum RealPlayMessageCodeEnum
    {
        NET_CONNECTING = 1,
        NET_RETRY,
        NET_RECONNECTING,
        NET_RECONNECT_SUCCESS,
        RTP_STAT,
        REC_CHN_CLOSE,
        RTP_RECV_FAIL,
        SNAP_SUCCESS,
        SNAP_FAIL,
        RTP_MAIN_DOWN,
        RTP_SUB_DOWN,
        SET_SUB_RATE
    }
}
