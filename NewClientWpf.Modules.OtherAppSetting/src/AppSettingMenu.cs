using NewClientWpf.Infrastructure.CommonStructs;

namespace NewClientWpf.Modules.OtherAppSetting
{
    /// <summary>
    /// The BlockType of the settings pages' view models, numbered as SysSettingBlockType numbers
    /// the setting blocks.
    /// </summary>
    public enum AppSettingMenu
    {
        VideoSetting = SysSettingBlockType.Video
    }
}
