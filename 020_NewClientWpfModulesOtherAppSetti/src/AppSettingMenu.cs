namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// The pages of the settings block, the BlockType of their view models (the system
    /// parameter page is 1).
    /// </summary>
    public enum AppSettingMenu
    {
        SysParam = 1,
        VideoSetting = 2
    }
}
