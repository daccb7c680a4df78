namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// Return code of a request to the management server: 0 when it was sent.
    /// </summary>
    public enum TcpManageStatusCodeEnum
    {
        Success = 0
    }
}
