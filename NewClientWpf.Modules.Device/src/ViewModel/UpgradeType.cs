namespace NewClientWpf.Modules.Device.ViewModel
{
    /// <summary>
    /// Upgrade file types of the add-upgrade-file dialog, valued as the server's file type codes.
    /// </summary>
    public enum UpgradeType
    {
        MainProgram = 2,
        Singlechip = 4,
        Apk = 7,
        Android = 8
    }
}
