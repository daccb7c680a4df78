using System.Configuration;

namespace NewClientWpf.Modules.Device
{
    /// <summary>
    /// The module's user settings (user.config): the polling groups of every user as JSON.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PollingListJson
        {
            get { return (string)this[nameof(PollingListJson)]; }
            set { this[nameof(PollingListJson)] = value; }
        }
    }
}
