namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// DeviceModel.IOnline values.
    /// </summary>
    public enum AuthOnlineStatus
    {
        Offline = 0
    }
}
