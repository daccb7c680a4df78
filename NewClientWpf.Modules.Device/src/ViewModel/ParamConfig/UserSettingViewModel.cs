using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig
{
    /// <summary>
    /// The user dialog of the user management page: name, type, a six-digit password and the
    /// rights of one user slot. Confirm writes them into CurrentData and hands the dialog back
    /// through RefreshUserEvent.
    /// </summary>
    public class UserSettingViewModel : BaseDialogViewModel
    {
        private readonly bool _isOldSecurityConfig;
        private UserSecurityModel _currentData;
        private string _userPwd;
        private string _confirmUserPwd;
        private bool _isEdit;

        public UserSettingViewModel(bool isOldSecurityConfig)
        {
            _isOldSecurityConfig = isOldSecurityConfig;
            Title = ResourceHelper.FindKey("UserSettingTitle");
            AuthorityDataSource = new ObservableCollection<AuthorityModel>();
            UserTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel { Name = ResourceHelper.FindKey("NormalUser"), Value = "0" },
                new KeyValueModel { Name = ResourceHelper.FindKey("AdminUser"), Value = "1" }
            };
            ConfirmCommand = new DelegateCommand(OnConfirm);
            SelectAllCommand = new DelegateCommand<bool?>(p => SetAll(p == true));
            ReverseSelectCommand = new DelegateCommand<bool?>(p => AuthorityDataSource.ToList().ForEach(a => a.Authorized = !a.Authorized));
        }

        /// <summary>
        /// The dialog edits a listed user: its password is shown.
        /// </summary>
        public bool IsEdit
        {
            get { return _isEdit; }
            set
            {
                _isEdit = value;
                ShowPassword();
            }
        }

        /// <summary>
        /// The slot edited; setting it lists its rights (the flags of the layout the device uses)
        /// and, when editing, its password.
        /// </summary>
        public UserSecurityModel CurrentData
        {
            get { return _currentData; }
            set
            {
                Set(() => CurrentData, ref _currentData, value);
                LoadAuthorities();
            }
        }

        public List<KeyValueModel> UserTypeDataSource { get; }

        public ObservableCollection<AuthorityModel> AuthorityDataSource { get; }

        public string UserPwd
        {
            get { return _userPwd; }
            set { Set(() => UserPwd, ref _userPwd, value); }
        }

        public string ConfirmUserPwd
        {
            get { return _confirmUserPwd; }
            set { Set(() => ConfirmUserPwd, ref _confirmUserPwd, value); }
        }

        public ICommand ConfirmCommand { get; }

        public ICommand SelectAllCommand { get; }

        public ICommand ReverseSelectCommand { get; }

        private void LoadAuthorities()
        {
            AuthorityDataSource.Clear();
            if (CurrentData == null)
            {
                return;
            }
            // The layout before right groups has single rights only; the newer one shows the
            // groups and the single rights the device still sends.
            foreach (var p in CurrentData.GetType().GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                var isGroup = p.Name.StartsWith("AuthorityGrpFlag");
                if (!isGroup && !p.Name.StartsWith("AuthorityFlag"))
                {
                    continue;
                }
                var value = (string)p.GetValue(CurrentData);
                if (value == null && !(_isOldSecurityConfig && !isGroup))
                {
                    continue;
                }
                var id = p.Name.Replace(isGroup ? "AuthorityGrpFlag" : "AuthorityFlag", string.Empty);
                AuthorityDataSource.Add(new AuthorityModel
                {
                    FlagName = p.Name,
                    AuthorityName = ResourceHelper.FindKey((isGroup ? "AuthGroup_" : "Auth_") + id) ?? p.Name,
                    Authorized = value == "1"
                });
            }
            ShowPassword();
        }

        private void ShowPassword()
        {
            UserPwd = IsEdit ? CurrentData?.UserKey : string.Empty;
            ConfirmUserPwd = UserPwd;
        }

        private void SetAll(bool authorized)
        {
            AuthorityDataSource.ToList().ForEach(a => a.Authorized = authorized);
        }

        private void OnConfirm()
        {
            ErrorMsg = string.Empty;
            if (CurrentData == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(CurrentData.UserName))
            {
                ErrorMsg = ResourceHelper.FindKey("UserNameEmpty");
                return;
            }
            if (UserPwd == null || UserPwd.Length != 6 || !UserPwd.All(char.IsDigit))
            {
                ErrorMsg = ResourceHelper.FindKey("InvalidPassword");
                return;
            }
            if (UserPwd != ConfirmUserPwd)
            {
                ErrorMsg = ResourceHelper.FindKey("InconsistencyPassword");
                return;
            }
            CurrentData.UserKey = UserPwd;
            foreach (var authority in AuthorityDataSource)
            {
                CurrentData.GetType().GetProperty(authority.FlagName)?.SetValue(CurrentData, authority.Authorized ? "1" : "0");
            }
            var eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            eventAggregator.GetEvent<RefreshUserEvent>().Publish(this);
            eventAggregator.GetEvent<CloseUserSettingEvent>().Publish(string.Empty);
        }
    }
}
