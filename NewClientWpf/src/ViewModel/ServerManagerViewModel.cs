using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using NewClientWpf.Data;
using NewClientWpf.Infrastructure;
using NewClientWpf.Util;
using Prism.Commands;

namespace NewClientWpf.ViewModel
{
    /// <summary>
    /// The server list of the login window: servers are added, edited and removed here and saved
    /// with UserHelper, from which the login window reloads them when the dialog closes.
    /// </summary>
    public class ServerManagerViewModel : BaseDialogViewModel
    {
        public ServerManagerViewModel()
        {
            Servers = new ObservableCollection<ServerInfo>();
            UserHelper.Instance.LoadServerInfo(Servers);
            AddCommand = new DelegateCommand(() => Servers.Add(new ServerInfo { LoginPort = 6605, WebSocketPort = 6617 }));
            DeleteCommand = new DelegateCommand<ServerInfo>(server =>
            {
                if (server != null) Servers.Remove(server);
            });
            SaveCommand = new DelegateCommand(() =>
            {
                // IPCompany is the name the login window lists a server by.
                foreach (var server in Servers)
                {
                    server.IPCompany = $"{server.ServerIp}({server.CompanyName})";
                }
                UserHelper.Instance.SaveServerInfo(Servers.ToList());
            });
        }

        public ObservableCollection<ServerInfo> Servers { get; }

        public ICommand AddCommand { get; }
        public ICommand DeleteCommand { get; }
        public ICommand SaveCommand { get; }
    }
}
