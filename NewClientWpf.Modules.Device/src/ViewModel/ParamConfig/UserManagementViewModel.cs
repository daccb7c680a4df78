/*
 * A view model for the device's user list: it loads and saves a configuration string through a
 * SecuritySetModel and opens a user settings dialog by publishing ShowUserSettingEvent. When a
 * RefreshUserEvent arrives carrying that dialog's view model, its result is merged back. Users
 * holds the listed users, while AllUsers holds every slot, and a UserFlag of "2" marks a slot as
 * free. PwdEnableDataSource is only built by LoadParams, so it stays null until parameters are
 * loaded.
 */
using NewClientWpf.Infrastructure;
using NewClientWpf.Model;
using NewClientWpf.Modules.Device.Model.ParamConfig;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using NewClientWpf.Util.Extensions;
using Prism.Commands;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace NewClientWpf.Modules.Device.ViewModel.ParamConfig {
    public class UserManagementViewModel : ParamBaseViewModel {
        private readonly IEventAggregator _eventAggregator;
        public UserManagementViewModel() {
            CurrentData = new SecuritySetModel();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
            Subscribe();
        }
        public SecuritySetModel CurrentData { get; }
        public List<KeyValueModel> PwdEnableDataSource { get; private set; }
        #region Command
        private void Subscribe() {
            // Passing true keeps a strong reference, so the handler stays subscribed even if
            // nothing else holds this view model. Payloads of any other type are ignored.
            _eventAggregator.GetEvent<RefreshUserEvent>().Subscribe(p => {
                if (!(p is UserSettingViewModel vm))
                    return;
                // An edit copies the dialog's values into the listed user with the same UserIndex.
                // An add lists the dialog's own object and copies its values into the matching
                // AllUsers slot.
                if (vm.IsEdit) {
                    var user = CurrentData.Users.FirstOrDefault(u => u.UserIndex == vm.CurrentData.UserIndex);
                    user?.MemberClone(vm.CurrentData);
                }
                else {
                    CurrentData.Users.Add(vm.CurrentData);
                    var model = CurrentData.AllUsers.FirstOrDefault(usr => usr.UserIndex == vm.CurrentData.UserIndex);
                    model?.MemberClone(vm.CurrentData);
                }
                RaisePropertyChanged(() => CurrentData);
            }, ThreadOption.UIThread, true);
        }
        private void InitCommand() {
            AddUserCommand = new DelegateCommand(OnAddUser);
            EditUserCommand = new DelegateCommand<UserSecurityModel>(OnEditUser);
            DeleteUserCommand = new DelegateCommand<UserSecurityModel>(OnDeleteUser);
        }
        private void InitDataSource() {
            PwdEnableDataSource = new List<KeyValueModel> {
                new KeyValueModel{Name = ResourceHelper.FindKey("Disable"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("Enable"), Value = "1"},
            };
        }
        public ICommand AddUserCommand { get; private set; }
        public ICommand EditUserCommand { get; private set; }
        public ICommand DeleteUserCommand { get; private set; }
        /// <summary>
        /// Both the listed model and its AllUsers slot get flag "2", which frees that slot for
        /// OnAddUser to reuse.
        /// </summary>
        private void OnDeleteUser(UserSecurityModel model) {
            model.UserFlag = "2";
            CurrentData.Users.Remove(model);
            var allModel = CurrentData.AllUsers.FirstOrDefault(u => u.UserIndex == model.UserIndex);
            if (allModel != null) {
                allModel.UserFlag = "2";
            }
        }
        private void OnEditUser(UserSecurityModel model) {
            var vm = new UserSettingViewModel(CurrentData.GetIsOldSecurityConfig());
            // The dialog works on a clone, so the listed user changes only when the refresh
            // handler copies values back.
            vm.CurrentData = model.Clone() as UserSecurityModel;
            vm.IsEdit = true;
            _eventAggregator.GetEvent<ShowUserSettingEvent>().Publish(vm);
        }
        private void OnAddUser() {
            // At most 8 users can be listed. At 8 or more, a tip is shown instead of the dialog.
            if (CurrentData.Users.Count >= 8) {
                _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = ResourceHelper.FindKey("TooManyUsers") });
                return;
            }
            // The first free slot supplies the new user's index. If no slot is free, the method
            // returns without any message.
            var user = CurrentData.AllUsers.FirstOrDefault(usr => usr.UserFlag == "2");
            if (user == null)
                return;
            var isOldSecurityConfig = CurrentData.GetIsOldSecurityConfig();
            var newUserModel = user.Clone() as UserSecurityModel;
            // The older config format reuses a clone of the slot and sets type "1" and flag "1".
            // The newer format starts from a fresh UserSecurityModelNew with only the index and
            // AuthorityFlag33 set.
            if (isOldSecurityConfig) {
                newUserModel.UserIndex = user.UserIndex;
                newUserModel.UserType = "1";
                newUserModel.UserFlag = "1";
            }
            else {
                newUserModel = new UserSecurityModelNew() { UserIndex = user.UserIndex, AuthorityFlag33 = "0"};
            }
            var vm = new UserSettingViewModel(isOldSecurityConfig);
            vm.CurrentData = newUserModel;
            _eventAggregator.GetEvent<ShowUserSettingEvent>().Publish(vm);
        }
        #endregion
        /// <summary>
        /// The dropdown source is rebuilt here on each load.
        /// </summary>
        public override void LoadParams(string cfgStr) {
            CurrentData?.LoadParams(cfgStr);
            InitDataSource();
        }
        public override string SaveParams(bool saveAllParams = false) {
            return CurrentData?.FormatParams(saveAllParams);
        }
        public override bool IsDataChanged()
        {
            return CurrentData.IsDataChanged();
        }
    }
}
