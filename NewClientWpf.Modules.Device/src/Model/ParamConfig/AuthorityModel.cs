using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One right of a user slot in the user dialog: the flag property it stands for
    /// ("AuthorityFlag3", "AuthorityGrpFlag71"), its name and whether the user has it.
    /// </summary>
    public class AuthorityModel : ObservableBase
    {
        private bool _authorized;

        public string FlagName { get; set; }

        public string AuthorityName { get; set; }

        public bool Authorized
        {
            get { return _authorized; }
            set { Set(() => Authorized, ref _authorized, value); }
        }
    }
}
