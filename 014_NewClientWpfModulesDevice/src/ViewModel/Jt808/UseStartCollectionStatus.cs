namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Area flag: collection of GNSS data on entering.
    /// </summary>
    public enum UseStartCollectionStatus
    {
        Invalid = 0,
        Valid = 1
    }
}
