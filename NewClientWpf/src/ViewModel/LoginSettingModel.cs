using System.ComponentModel.DataAnnotations;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.ViewModel
{
    /// <summary>
    /// The server address and login port edited on the login window's setting page; they are
    /// copied to the login data only when they pass their checks.
    /// </summary>
    public class LoginSettingModel : ObservableBase
    {
        private string _serverIp;
        [Required(ErrorMessage = "ServerIpNotEmpty")]
        public string ServerIp { get => _serverIp; set => Set(() => ServerIp, ref _serverIp, value); }

        private string _logInPort;
        [Required(ErrorMessage = "ServerPortNotEmpty")]
        [Range(1, 65535, ErrorMessage = "ServerPortInvalid")]
        public string LogInPort { get => _logInPort; set => Set(() => LogInPort, ref _logInPort, value); }
    }
}
