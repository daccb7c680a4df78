namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: collection of GNSS data on entering.
    /// </summary>
    public enum UseStartCollectionStatus
    {
        Valid = 1
    }
}
