/*
 * Backs a user and security settings page. It builds one SecuritySetModel from the shared
 * AppDataContext and watches its property changes so that UseKeyID and UseSimNo are never both
 * "1". Its add and edit commands send a UserSettingViewModel through the event aggregator, and the
 * dialog's result comes back on RefreshUserEvent to be merged into Users and AllUsers. LoadParams
 * runs only once per instance and shows or hides option groups by searching the config text for
 * key names. SaveParams normalizes the due date and OnOrOff before formatting, and
 * CheckParamsValidation demands at least one active user with UserType "1".
 */
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Event;
using MIVOMEX.Framework.Extension;
using MIVOMEX.Framework.Utilities;
using MIVOMEX.Framework.ViewModel;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using CommonServiceLocator;
using Prism.Commands;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// 权限管理
    /// </summary>
    public class UserManagementViewModel : ParamBaseViewModel
    {
        /// <summary>
        /// 事件委托对象
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 上下文 
        /// </summary>
        private readonly AppDataContext _appContext;

        /// <summary>
        /// 参数是否加载过
        /// </summary>
        private bool _hasLoaded;

        /// <summary>
        /// Backing fields for the Show* flags, which LoadParams sets from key names found in the
        /// config text.
        /// </summary>
        private bool _ShowPasswordEnable;

        private bool _showUseDynPwd;

        private bool _showDynPwdSet;

        private bool _showShowDueTime;

        private bool _showExpirationDate;

        private bool _editPwdCharSet;

        /// <summary>
        /// PwdCharSet as loaded, kept so that turning EditPwdCharSet off can put it back.
        /// </summary>
        private string _originalPwdCharSet;

        /// <summary>
        /// 构造
        /// </summary>
        public UserManagementViewModel()
        {
            // Both services come from ServiceLocator, so the locator must be configured before
            // this view model is constructed.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appContext = ServiceLocator.Current.GetInstance<AppDataContext>();

            CurrentData = new SecuritySetModel(_appContext);
            // The handler is attached before any load, so changes made by CurrentData.LoadParams
            // also pass through it.
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;

            InitCommand();
            Subscribe();
        }

        /// <summary>
        /// Whichever of UseKeyID or UseSimNo was just set to "1" keeps it and the other is forced
        /// to "0"; for example, with UseSimNo "1", setting UseKeyID to "1" turns UseSimNo to "0".
        /// </summary>
        private void CurrentData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(CurrentData.UseKeyID))
            {
                // Empty values skip the check, as happens before parameters are loaded.
                if (string.IsNullOrEmpty(CurrentData.UseKeyID) || string.IsNullOrEmpty(CurrentData.UseSimNo))
                {
                    return;
                }

                if (CurrentData.UseKeyID == "1" && CurrentData.UseSimNo == "1")
                {
                    CurrentData.UseSimNo = "0"; //Dongle卡和加密狗只能选其一
                }
            }
            else if (e.PropertyName == nameof(CurrentData.UseSimNo))
            {
                if (string.IsNullOrEmpty(CurrentData.UseKeyID) || string.IsNullOrEmpty(CurrentData.UseSimNo))
                {
                    return;
                }

                if (CurrentData.UseSimNo == "1" && CurrentData.UseKeyID == "1")
                {
                    CurrentData.UseKeyID = "0"; //Dongle卡和加密狗只能选其一
                }
            }
            else if (e.PropertyName == "pwdEnable")
            {
                // "pwdEnable" is matched as a literal name, and the rule only applies when the
                // config contained OnOrOff.
                if (!ShowPasswordEnable)
                {
                    return;
                }

                if (CurrentData.OnOrOff == "1")
                {
                    CurrentData.UseKeyID = "0"; //密码与加密狗绑在一起后加密狗选项不可用
                }
            }
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        public SecuritySetModel CurrentData { get; }

        /// <summary>
        /// 密码开关数据
        /// </summary>
        public List<KeyValueModel> PwdEnableDataSource { get; private set; }

        public bool ShowPasswordEnable
        {
            get => _ShowPasswordEnable;
            set => SetProperty(ref _ShowPasswordEnable, value);
        }

        public bool ShowUseDynPwd
        {
            get => _showUseDynPwd;
            set => SetProperty(ref _showUseDynPwd, value);
        }

        public bool ShowDynPwdSet
        {
            get => _showDynPwdSet;
            set => SetProperty(ref _showDynPwdSet, value);
        }

        public bool ShowDueTime
        {
            get => _showShowDueTime;
            set => SetProperty(ref _showShowDueTime, value);
        }

        public bool ShowExpirationDate
        {
            get => _showExpirationDate;
            set => SetProperty(ref _showExpirationDate, value);
        }

        public bool EditPwdCharSet
        {
            get => _editPwdCharSet;
            // The branch runs on every assignment, even an unchanged one, so setting true again
            // clears PwdCharSet again.
            set
            {
                SetProperty(ref _editPwdCharSet, value);
                if (EditPwdCharSet)
                {
                    // Cleared so the user types a new value, which CheckParamsValidation then
                    // requires to be ten digits.
                    CurrentData.PwdCharSet = string.Empty;
                }
                else
                {
                    CurrentData.PwdCharSet = OriginalPwdCharSet;
                }
            }
        }

        public string OriginalPwdCharSet
        {
            get => _originalPwdCharSet;
            set => SetProperty(ref _originalPwdCharSet, value);
        }

        /// <summary>
        /// 订阅事件
        /// </summary>
        private void Subscribe()
        {
            // Runs on the UI thread, and the true argument keeps a strong reference to the
            // handler, so it stays subscribed for the life of the aggregator.
            _eventAggregator.GetEvent<RefreshUserEvent>().Subscribe(
                p =>
                {
                    var vm = p as UserSettingViewModel;
                    if (vm is null)
                    {
                        return;
                    }

                    // An edit copies the dialog data into the matching Users entry; an add copies
                    // it into the AllUsers slot with the same UserIndex and lists that slot in
                    // Users, so both lists hold the one user that is written.
                    if (vm.IsEdit)
                    {
                        var user = CurrentData.Users.FirstOrDefault(u => u.UserIndex == vm.CurrentData.UserIndex);
                        // If no Users entry has that UserIndex, the edit is dropped without
                        // notice.
                        user?.MemberClone(vm.CurrentData);
                    }
                    else
                    {
                        var user = CurrentData.AllUsers.FirstOrDefault(usr => usr.UserIndex == vm.CurrentData.UserIndex);
                        user?.MemberClone(vm.CurrentData);
                        // When no AllUsers slot matches, the dialog's own object is added to Users
                        // only.
                        CurrentData.Users.Add(user ?? vm.CurrentData);
                    }

                    // The model instance does not change, so this notification is what makes
                    // bindings re-read the merged user lists.
                    RaisePropertyChanged(() => CurrentData);
                }, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommand()
        {
            AddUserCommand = new DelegateCommand(OnAddUser);
            EditUserCommand = new DelegateCommand<UserSecurityModel>(OnEditUser);
            DeleteUserCommand = new DelegateCommand<UserSecurityModel>(OnDeleteUser);
        }

        private void InitDataSource()
        {
            // Built on the first LoadParams, so PwdEnableDataSource is null until then; the values
            // "0" and "1" match the OnOrOff strings.
            PwdEnableDataSource = new List<KeyValueModel>
            {
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Disable"),
                    Value = "0",
                },
                new KeyValueModel
                {
                    Name = ResourceHelper.FindKey("Enable"),
                    Value = "1",
                }
            };
        }

        /// <summary>
        /// 弹出提示框
        /// </summary>
        private void ShowTip(string message)
        {
            _eventAggregator.GetEvent<ShowTipEvent>().Publish(new TipWindowViewModel { Message = message });
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        public ICommand AddUserCommand { get; private set; }

        /// <summary>
        /// 编辑用户
        /// </summary>
        public ICommand EditUserCommand { get; private set; }

        /// <summary>
        /// 删除用户
        /// </summary>
        public ICommand DeleteUserCommand { get; private set; }

        /// <summary>
        /// 删除用户方法
        /// </summary>
        private void OnDeleteUser(UserSecurityModel model)
        {
            // Counts active (UserFlag "1") users of UserType "1" across AllUsers; with count 1,
            // deleting such a user is refused, while with count 2 it goes ahead.
            var count = CurrentData.AllUsers.Count(u => u.UserFlag == "1" && u.UserType == "1");
            if (model.UserType == "1" && count == 1)
            {
                ShowTip(ResourceHelper.FindKey("AtLeastOneSysUserWarningTip"));
                return;
            }

            // Flag "2" marks the slot as free, which OnAddUser looks for; both the row and the
            // AllUsers entry with the same UserIndex are flagged in case they are different
            // objects.
            model.UserFlag = "2";
            CurrentData.Users.Remove(model);
            var user = CurrentData.AllUsers.FirstOrDefault(u => u.UserIndex == model.UserIndex);
            if (user != null)
            {
                user.UserFlag = "2";
            }
        }

        /// <summary>
        /// 编辑用户方法
        /// </summary>
        private void OnEditUser(UserSecurityModel model)
        {
            // The dialog gets the names of the other users only, and edits a clone, so the row
            // changes only when RefreshUserEvent comes back.
            var vm = new UserSettingViewModel(CurrentData.GetIsOldSecurityConfig(), CurrentData.Users.Where(usr => usr.UserName != model.UserName).Select(u => u.UserName).ToList());
            vm.CurrentData = model.Clone() as UserSecurityModel;
            vm.IsEdit = true;

            _eventAggregator.GetEvent<ShowUserSettingEvent>().Publish(vm);
        }

        /// <summary>
        /// 添加用户方法
        /// </summary>
        private void OnAddUser()
        {
            // Users holds at most 8 entries.
            if (CurrentData.Users.Count >= 8)
            {
                ShowTip(ResourceHelper.FindKey("TooManyUsers"));
                return;
            }

            // With no free slot left, the command does nothing and shows no tip.
            var userModel = CurrentData.AllUsers.FirstOrDefault(usr => usr.UserFlag == "2");
            if (userModel == null)
            {
                return;
            }

            bool isOld = CurrentData.GetIsOldSecurityConfig();
            var user = userModel.Clone() as UserSecurityModel;
            // The new user takes one of three shapes: UserSecurityModelV1 when
            // SecuritySetNewParamVer is 1, a clone of the free slot keeping its other fields when
            // the config is old, otherwise UserSecurityModelNew. Each starts with UserType "0",
            // UserFlag "1" and the free slot's UserIndex.
            if (_appContext.SecuritySetNewParamVer == 1)
            {
                user = new UserSecurityModelV1 { UserIndex = userModel.UserIndex, UserType = "0", UserFlag = "1" };
            }
            else if (isOld)
            {
                user.UserIndex = userModel.UserIndex;
                user.UserType = "0";
                user.UserFlag = "1";
            }
            else
            {
                user = new UserSecurityModelNew { UserIndex = userModel.UserIndex, AuthorityFlag33 = "0", UserType = "0", UserFlag = "1" };
            }

            user.IsChanged = true;

            // All current names are passed because the new user is not in Users yet.
            var vm = new UserSettingViewModel(isOld, CurrentData.Users.Select(u => u.UserName).ToList());
            vm.CurrentData = user;

            _eventAggregator.GetEvent<ShowUserSettingEvent>().Publish(vm);
        }

        /// <summary>
        /// 加载参数
        /// </summary>
        public override void LoadParams(string cfgStr)
        {
            // Loads only once; later calls are ignored even with different text.
            if (_hasLoaded)
            {
                return;
            }

            _hasLoaded = true;
            InitDataSource();

            // Plain substring tests, so a key name that appears inside any other text also counts
            // as present.
            ShowDynPwdSet = cfgStr.Contains("PwdUserKeyID");
            ShowUseDynPwd = cfgStr.Contains("UseDynPwd");
            ShowDueTime = cfgStr.Contains("DueTimeYear");
            ShowPasswordEnable = cfgStr.Contains("OnOrOff");

            CurrentData?.LoadParams(cfgStr);

            // Taken after the model has loaded, so it holds the loaded value.
            OriginalPwdCharSet = CurrentData?.PwdCharSet;

            // Only the exact text with single spaces around "=" is matched; any other spacing
            // leaves OnOrOff as the model load set it.
            if (cfgStr.Contains(@"OnOrOff = 1"))
            {
                CurrentData.OnOrOff = "1";
            }
            else if (cfgStr.Contains(@"OnOrOff = 0"))
            {
                CurrentData.OnOrOff = "0";
            }
        }

        public override string SaveParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            if (ShowUseDynPwd)
            {
                try
                {
                    // The three parts are padded into year-month-day text; a month of 13, or a day
                    // past the month's end, makes the conversion throw.
                    Convert.ToDateTime(CurrentData.DueTimeYear.PadLeft(4, '0') + "-"
                                       + CurrentData.DueTimeMonth.PadLeft(2, '0') + "-"
                                       + CurrentData.DueTimeDay.PadLeft(2, '0'));
                }
                catch (Exception)
                {
                    // Any failure, including a null part, resets the whole due date to "0".
                    CurrentData.DueTimeYear = "0";
                    CurrentData.DueTimeMonth = "0";
                    CurrentData.DueTimeDay = "0";
                }
            }

            // With more than one user, OnOrOff is always saved as "1".
            if (CurrentData.Users.Count > 1)
            {
                CurrentData.OnOrOff = "1";
            }

            return CurrentData?.FormatParams(saveToMulti, saveAllParams);
        }

        public override bool CheckParamsValidation()
        {
            // ErrorMsg is cleared on each call, and an unloaded page always passes.
            ErrorMsg = string.Empty;
            if (!_hasLoaded)
            {
                return true;
            }

            if (ShowDynPwdSet && CurrentData.UseDynPwd == "1" && EditPwdCharSet)
            {
                // The length test together with the anchored pattern means all ten characters must
                // be digits, so "12345abcde" is rejected.
                if (CurrentData.PwdCharSet.Length != 10 || !new Regex(@"^\d{10}").IsMatch(CurrentData.PwdCharSet))
                {
                    ErrorMsg = ResourceHelper.FindKey("PwdCharSetLengthWarningTip");
                    return false;
                }
            }

            // Counts AllUsers, not just the rows shown in Users, with the same rule as
            // OnDeleteUser.
            var count = CurrentData.AllUsers.Count(u => u.UserFlag == "1" && u.UserType == "1");
            if (count == 0)
            {
                ErrorMsg = ResourceHelper.FindKey("AtLeastOneSysUserWarningTip");
                return false;
            }

            return count >= 1;
        }

        public override bool IsDataChanged()
        {
            // Change tracking is left entirely to the model.
            return CurrentData.IsDataChanged();
        }
    }
}
