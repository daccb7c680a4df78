namespace NewClientWpf
{
    /// <summary>
    /// Server versions (GPSAppInfo_S.nAppVersion) from which the login reads a feature of the
    /// server's app information.
    /// </summary>
    public enum AppVersionCode
    {
        /// <summary>Servers after this one send the extra information blocks (web socket, login, address, web servers).</summary>
        MjpSupportLoginSvr = 8200825,

        /// <summary>Servers after this one handle devices with sixteen channels.</summary>
        SupportHoffmanBoard = 8210924
    }
}
