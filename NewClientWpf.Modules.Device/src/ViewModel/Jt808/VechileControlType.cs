namespace NewClientWpf.Modules.Device.ViewModel.Jt808
{
    /// <summary>
    /// Vehicle control choices: the oil circuit codes the terminal takes (0 restore, 1 cut) and the lock-all and unlock-all choices that are sent as other codes.
    /// </summary>
    public enum VechileControlType
    {
        Unlockoil = 0,
        Lockoil = 1,
        Unlockall = 3,
        Lockall = 4
    }
}
