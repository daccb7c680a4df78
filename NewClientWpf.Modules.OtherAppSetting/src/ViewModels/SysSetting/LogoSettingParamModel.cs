using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    /// <summary>
    /// The logo page: the login and client logo files and the client logo's place (a
    /// LogoLocationEnum number as text), as the CONFIG section of app.ini keeps them.
    /// </summary>
    public class LogoSettingParamModel : ObservableBase
    {
        private string _loginLogoSettingPath;
        private string _loginLogoSettingDefaultPath;
        private string _clientLogoSettingPath;
        private string _clientLogoLocation;

        public string LoginLogoSettingPath
        {
            get { return _loginLogoSettingPath; }
            set { Set(() => LoginLogoSettingPath, ref _loginLogoSettingPath, value); }
        }

        public string LoginLogoSettingDefaultPath
        {
            get { return _loginLogoSettingDefaultPath; }
            set { Set(() => LoginLogoSettingDefaultPath, ref _loginLogoSettingDefaultPath, value); }
        }

        public string ClientLogoSettingPath
        {
            get { return _clientLogoSettingPath; }
            set { Set(() => ClientLogoSettingPath, ref _clientLogoSettingPath, value); }
        }

        public string ClientLogoLocation
        {
            get { return _clientLogoLocation; }
            set { Set(() => ClientLogoLocation, ref _clientLogoLocation, value); }
        }
    }
}
