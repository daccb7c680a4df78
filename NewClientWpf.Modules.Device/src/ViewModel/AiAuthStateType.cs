namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Authorization state of an AI function as the device reports it ("...Auth" keys); a missing key reads as -1.
    /// </summary>
    public enum AiAuthStateType
    {
        Disable = 0,
        Valid = 1,
        WaitAuth = 2
    }
}
