namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: communication module on entering.
    /// </summary>
    public enum UseStartCommunication
    {
        Valid = 1
    }
}
