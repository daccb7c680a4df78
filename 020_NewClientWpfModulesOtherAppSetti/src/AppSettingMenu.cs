using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// The pages of the settings block, the BlockType of their view models, numbered as
    /// SysSettingBlockType numbers the setting blocks.
    /// </summary>
    public enum AppSettingMenu
    {
        SysParam = SysSettingBlockType.Sys,
        VideoSetting = SysSettingBlockType.Video
    }
}
