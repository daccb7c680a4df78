using System.ComponentModel.DataAnnotations;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Model
{
    /// <summary>
    /// A login account remembered for a server: server address and ports, user name, password and
    /// the login options. The login checks these before it connects.
    /// </summary>
    public class UserModel : ObservableBase
    {
        private string _serverIp;
        [Required(ErrorMessage = "ServerIpNotEmpty")]
        public string ServerIp { get => _serverIp; set => Set(() => ServerIp, ref _serverIp, value); }
        private int _logInPort;
        [Range(1, 65535, ErrorMessage = "ServerPortInvalid")]
        public int LogInPort { get => _logInPort; set => Set(() => LogInPort, ref _logInPort, value); }
        private int _webPort;
        public int WebPort { get => _webPort; set => Set(() => WebPort, ref _webPort, value); }
        private string _webSocketIp;
        public string WebSocketIp { get => _webSocketIp; set => Set(() => WebSocketIp, ref _webSocketIp, value); }
        private int _webSocketPort;
        public int WebSocketPort { get => _webSocketPort; set => Set(() => WebSocketPort, ref _webSocketPort, value); }
        private string _userName;
        [Required(ErrorMessage = "UserNameEmpty")]
        public string UserName { get => _userName; set => Set(() => UserName, ref _userName, value); }
        private string _userPwd;
        public string UserPwd { get => _userPwd; set => Set(() => UserPwd, ref _userPwd, value); }
        private int _userType;
        public int UserType { get => _userType; set => Set(() => UserType, ref _userType, value); }
        private bool _rememberPwd;
        public bool RememberPwd { get => _rememberPwd; set => Set(() => RememberPwd, ref _rememberPwd, value); }
        private bool _autoLogin;
        public bool AutoLogin { get => _autoLogin; set => Set(() => AutoLogin, ref _autoLogin, value); }
    }
}
