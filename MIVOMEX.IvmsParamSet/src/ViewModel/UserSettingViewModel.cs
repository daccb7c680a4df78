/*
 * Backs a dialog for adding or editing one user's security entry: user name, a six-digit numeric
 * password with confirmation, a user type, and a checklist of authority flags. The constructor
 * picks one of three authority lists, chosen by the app context's SecuritySetNewParamVer and the
 * old-config flag. OnLoaded copies flag values from CurrentData's properties into that list by
 * reflection, matching each property name, minus its "AuthorityFlag" or "AuthorityGrpFlag" prefix,
 * to an entry Id. OnConfirm validates the input, writes the checklist back to the same properties
 * as "1" or "0", and publishes refresh and close events. CurrentData and IsEdit must be set before
 * OnLoaded runs, because it dereferences CurrentData directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using MIVOMEX.ParamSet.Events;
using MIVOMEX.ParamSet.Model;
using MIVOMEX.Framework.CommonStructs;
using MIVOMEX.Framework.Manager;
using MIVOMEX.Framework.Utilities;
using CommonServiceLocator;
using Prism.Events;
using Prism.Mvvm;
using Prism.Commands;

namespace MIVOMEX.ParamSet.ViewModel
{
    /// <summary>
    /// 用户设置类
    /// </summary>
    public class UserSettingViewModel : BaseDialogViewModel
    {
        #region Constructor

        /// <summary>
        /// 用户设置构造函数
        /// <param name="isOldSecurityConfig">是否是旧版的权限文件配置</param>
        /// <param name="userNames">用户名集合</param>
        /// </summary>
        public UserSettingViewModel(bool isOldSecurityConfig, List<string> userNames)
        {
            // Existing names are trimmed and deduplicated so OnConfirm's Contains check can
            // compare them with a trimmed new name; for example [" bob", "bob "] becomes ["bob"].
            // A null userNames list throws here.
            _userNames.Clear();
            _isOldSecurityConfig = isOldSecurityConfig;
            // 过滤去重空格
            _userNames.AddRange(userNames.Select(u => u.Trim()).Distinct());
            Title = ResourceHelper.FindKey("UserSettingTitle");
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _appContext = ServiceLocator.Current.GetInstance<AppDataContext>();
            // Commands are created before the data sources, but none of them runs until the view
            // invokes it, so this order is not load-bearing.
            InitCommand();
            //针对版本的数据源对应赋值初始化
            if (_appContext.SecuritySetNewParamVer == 1)
            {
                // Version 1 takes precedence over the old-config flag: even when
                // isOldSecurityConfig is true, SecuritySetNewParamVer == 1 yields only the seven
                // group entries.
                InitDataSourceVer1();
            }
            else if (_isOldSecurityConfig)
            {
                // Old configuration lists single authorities with Ids 1 to 27.
                InitOldDataSource();
            }
            else
            {
                // Any other case gets the mixed list of single authorities and authority groups.
                InitDataSource();
            }

            // Runs for every version; the user type list does not depend on the authority layout.
            InitUserTypeDataSource();
        }

        #endregion

        #region 私有变量

        /// <summary>
        /// 是否是旧版的权限文件配置
        /// </summary>
        private readonly bool _isOldSecurityConfig;

        // 确认密码
        private string _confirmUserPwd;

        // 错误消息
        private string _errorMsg;

        // 事件聚合器
        private IEventAggregator _eventAggregator;

        //应用上下文
        private AppDataContext _appContext;

        /// <summary>
        /// 组成员描述
        /// </summary>
        private string _groupMemberDescription;

        // 用户密码
        private string _userPwd;

        // 用户列表
        private readonly List<string> _userNames = new List<string>();

        // 是否能操作
        private bool _canOperate;

        // 密码的一致性
        private bool _isPwdConsistency = true;

        // 密码的有效性
        private bool _isPwdValid = true;

        #endregion

        #region 公共属性

        /// <summary>
        /// 是否是编辑
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// 当前数据.
        /// </summary>
        public UserSecurityModel CurrentData { get; set; }

        /// <summary>
        /// 用户类型数据源
        /// </summary>
        public List<KeyValueModel> UserTypeDataSource { get; private set; }

        /// <summary>
        /// 权限数据源.
        /// </summary>
        public ObservableCollection<AuthorityModel> AuthorityDataSource { get; private set; }

        /// <summary>
        /// 用户密码.
        /// </summary>
        public string UserPwd
        {
            get { return _userPwd; }
            set
            {
                Set(() => UserPwd, ref _userPwd, value);
            }
        }

        /// <summary>
        /// 确认密码.
        /// </summary>
        public string ConfirmUserPwd
        {
            get { return _confirmUserPwd; }
            set
            {
                Set(() => ConfirmUserPwd, ref _confirmUserPwd, value);
            }
        }

        /// <summary>
        /// 组成员描述信息
        /// </summary>
        public string GroupMemberDescription
        {
            get => _groupMemberDescription;
            set
            {
                Set(() => GroupMemberDescription, ref _groupMemberDescription, value);
            }
        }

        /// <summary>
        /// 是否能操作.
        /// </summary>
        public bool CanOperate
        {
            // Starts false and is set to true by OnLoaded and by every CurrentData property
            // change; nothing in this class sets it back to false.
            get { return _canOperate; }
            set
            {
                Set(() => CanOperate, ref _canOperate, value);
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 初始化命令.
        /// </summary>
        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CheckPwdCommand = new DelegateCommand(OnCheckValid);
            CheckConfirmValidCommand = new DelegateCommand(OnCheckConfirmValid);
            // SelectAll and ReverseSelect receive a nullable bool from the view, which matches a
            // three-state check box value.
            SelectAllCommand = new DelegateCommand<bool?>(OnSelectAll);
            UnSelectAllCommand = new DelegateCommand(OnUnSelectAll);
            ReverseSelectCommand = new DelegateCommand<bool?>(OnReverseSelect);
            SelectedCommand = new DelegateCommand<AuthorityModel>(OnSelected);
        }

        /// <summary>
        /// 项选中操作
        /// </summary>
        /// <param name="authorityModel"></param>
        private void OnSelected(AuthorityModel authorityModel)
        {
            // Clicking a single authority, or clearing the selection, blanks the description, so
            // the panel only ever shows member lists for groups.
            if(authorityModel == null || !authorityModel.IsAuthorityGroup)
            {
                GroupMemberDescription = string.Empty;
                return;
            }
            GroupMemberDescription = authorityModel.GroupMemberDescription;
        }

        /// <summary>
        /// 显示警告消息.
        /// </summary>
        private void ShowWarningMessageBox()
        {
            // Shared by the per-field checks and by OnConfirm for any format or length failure; a
            // mismatch between the two passwords gets its own message in OnConfirm.
            ErrorMsg = ResourceHelper.FindKey("InvalidPassword");
        }

        /// <summary>
        /// 初始化老的数据源.
        /// </summary>
        private void InitOldDataSource()
        {
            // Entry 27's display text depends on whether the "config.enableAuthChannelMode" XML
            // permission is present, so the same Id can carry either of two resource strings.
            AuthorityDataSource = new ObservableCollection<AuthorityModel>
            {
                new AuthorityModel {Id = "1", AuthorityName = ResourceHelper.FindKey("Auth_1")},
                new AuthorityModel {Id = "2", AuthorityName = ResourceHelper.FindKey("Auth_2")},
                new AuthorityModel {Id = "3", AuthorityName = ResourceHelper.FindKey("Auth_3")},
                new AuthorityModel {Id = "4", AuthorityName = ResourceHelper.FindKey("Auth_4")},
                new AuthorityModel {Id = "5", AuthorityName = ResourceHelper.FindKey("Auth_5")},
                new AuthorityModel {Id = "6", AuthorityName = ResourceHelper.FindKey("Auth_6")},
                new AuthorityModel {Id = "7", AuthorityName = ResourceHelper.FindKey("Auth_7")},
                new AuthorityModel {Id = "8", AuthorityName = ResourceHelper.FindKey("Auth_8")},
                new AuthorityModel {Id = "9", AuthorityName = ResourceHelper.FindKey("Auth_9")},
                new AuthorityModel {Id = "10", AuthorityName = ResourceHelper.FindKey("Auth_10")},
                new AuthorityModel {Id = "11", AuthorityName = ResourceHelper.FindKey("Auth_11")},
                new AuthorityModel {Id = "12", AuthorityName = ResourceHelper.FindKey("Auth_12")},
                new AuthorityModel {Id = "13", AuthorityName = ResourceHelper.FindKey("Auth_13")},
                new AuthorityModel {Id = "14", AuthorityName = ResourceHelper.FindKey("Auth_14")},
                new AuthorityModel {Id = "15", AuthorityName = ResourceHelper.FindKey("Auth_15")},
                new AuthorityModel {Id = "16", AuthorityName = ResourceHelper.FindKey("Auth_16")},
                new AuthorityModel {Id = "17", AuthorityName = ResourceHelper.FindKey("Auth_17")},
                new AuthorityModel {Id = "18", AuthorityName = ResourceHelper.FindKey("Auth_18")},
                new AuthorityModel {Id = "19", AuthorityName = ResourceHelper.FindKey("Auth_19")},
                new AuthorityModel {Id = "20", AuthorityName = ResourceHelper.FindKey("Auth_20")},
                new AuthorityModel {Id = "21", AuthorityName = ResourceHelper.FindKey("Auth_21")},
                new AuthorityModel {Id = "22", AuthorityName = ResourceHelper.FindKey("Auth_22")},
                new AuthorityModel {Id = "23", AuthorityName = ResourceHelper.FindKey("Auth_23")},
                new AuthorityModel {Id = "24", AuthorityName = ResourceHelper.FindKey("Auth_24")},
                new AuthorityModel {Id = "25", AuthorityName = ResourceHelper.FindKey("Auth_25")},
                new AuthorityModel {Id = "26", AuthorityName = ResourceHelper.FindKey("Auth_26")},
                new AuthorityModel {Id = "27", AuthorityName = UserPrivilegeManager.Instance.HasXmlPermission("config.enableAuthChannelMode") ? ResourceHelper.FindKey("Auth__27") :ResourceHelper.FindKey("Auth_27")}
            };
            int index = 1;
            // Index is 1-based in list order, not derived from Id; here Id "1" gets Index 1 and Id
            // "27" gets Index 27. Flags 34 to 39, which OnLoaded may append later, receive no
            // Index from this step.
            AuthorityDataSource.ToList().ForEach(model => model.Index = index++);
        }

        /// <summary>
        /// 初始化用户类型数据源
        /// </summary>
        private void InitUserTypeDataSource()
        {
            // Values are the strings "0" and "1" because OnLoaded and CurrentData_PropertyChanged
            // compare CurrentData.UserType against the string "1".
            UserTypeDataSource = new List<KeyValueModel>
            {
                new KeyValueModel{Name = ResourceHelper.FindKey("NormalUser"), Value = "0"},
                new KeyValueModel{Name = ResourceHelper.FindKey("AdminUser"), Value = "1"}
            };
        }

        /// <summary>
        /// 初始化新的数据源.
        /// </summary>
        private void InitDataSource()
        {
            // Ids are not contiguous. Eight single authorities are followed by eight groups, Ids
            // 71 to 78, each flagged IsAuthorityGroup so OnSelected will show its members.
            AuthorityDataSource = new ObservableCollection<AuthorityModel>
            {
                new AuthorityModel {Id = "2", AuthorityName = ResourceHelper.FindKey("Auth_2")},
                new AuthorityModel {Id = "3", AuthorityName = ResourceHelper.FindKey("Auth_3")},
                new AuthorityModel {Id = "29", AuthorityName = ResourceHelper.FindKey("Auth_29")},
                new AuthorityModel {Id = "6", AuthorityName = ResourceHelper.FindKey("Auth_6")},
                new AuthorityModel {Id = "16", AuthorityName = ResourceHelper.FindKey("Auth_16")},
                new AuthorityModel {Id = "17", AuthorityName = ResourceHelper.FindKey("Auth_17")},
                new AuthorityModel {Id = "23", AuthorityName = ResourceHelper.FindKey("Auth_23")},
                new AuthorityModel {Id = "33", AuthorityName = ResourceHelper.FindKey("Auth_33")},
                new AuthorityModel {Id = "71", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_71")},
                new AuthorityModel {Id = "72", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_72")},
                new AuthorityModel {Id = "73", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_73")},
                new AuthorityModel {Id = "74", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_74")},
                new AuthorityModel {Id = "75", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_75")},
                new AuthorityModel {Id = "76", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_76")},
                new AuthorityModel {Id = "77", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_77")},
                new AuthorityModel {Id = "78", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_78")}
            };
            int index = 1;
            // Index follows list position, so Id "2" gets Index 1, Id "29" gets Index 3, and group
            // "71" gets Index 9.
            AuthorityDataSource.ToList().ForEach(model => model.Index = index++);
            // Each group's member Ids come from SecuritySetModel.GetMemberIds and are shown as the
            // localized names of their "Auth_{id}" resources.
            AuthorityDataSource.Where(x =>x.IsAuthorityGroup).ToList().ForEach(model =>
            {
                var memberIds = SecuritySetModel.GetMemberIds(model.Id);
                var stringBuilder = new StringBuilder();
                for (var i = 0;i < memberIds.Count; i++)
                {
                    stringBuilder.Append(ResourceHelper.FindKey($"Auth_{memberIds[i]}"));
                    // A separator goes only between names; for member Ids ["2","3"] the result is
                    // the Auth_2 text, ", ", then the Auth_3 text. An empty member list gives an
                    // empty description.
                    if(i < memberIds.Count - 1)
                    {
                        stringBuilder.Append(", ");
                    }
                }
                model.GroupMemberDescription = stringBuilder.ToString();
            });
        }

        /// <summary>
        /// 初始化新的数据源.
        /// </summary>
        private void InitDataSourceVer1()
        {
            // Version 1 has only seven groups with Ids 1 to 7. No member descriptions are built
            // here, so OnSelected shows whatever GroupMemberDescription these new models hold.
            AuthorityDataSource = new ObservableCollection<AuthorityModel>
            {
                new AuthorityModel {Id = "1", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_1")},
                new AuthorityModel {Id = "2", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_2")},
                new AuthorityModel {Id = "3", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_3")},
                new AuthorityModel {Id = "4", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_4")},
                new AuthorityModel {Id = "5", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_5")},
                new AuthorityModel {Id = "6", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_6")},
                new AuthorityModel {Id = "7", IsAuthorityGroup = true, AuthorityName = ResourceHelper.FindKey("AuthGroup_7")}
            };
            int index = 1;
            AuthorityDataSource.ToList().ForEach(model => model.Index = index++);
        }

        /// <summary>
        /// 设置默认值.
        /// </summary>
        private void SetDefaultValue()
        {
            // Only edit mode reads stored flags; for a new user every entry keeps the Authorized
            // value it was created with.
            if (IsEdit)
            {
                // Walks every public property of CurrentData and maps a name such as
                // AuthorityFlag29 to entry Id "29" by stripping the prefix.
                CurrentData.GetType().GetProperties().ToList().ForEach(p =>
                {
                    AuthorityModel authorityModel = null;

                    // In version 1 only AuthorityGrpFlag properties are read, so group Id "3"
                    // takes its value from AuthorityGrpFlag3. This keeps an AuthorityFlag3
                    // property from matching the same Id.
                    if (_appContext.SecuritySetNewParamVer == 1)
                    {
                        if (p.Name.StartsWith("AuthorityGrpFlag"))
                        {
                            authorityModel = AuthorityDataSource.FirstOrDefault(a => a.Id == p.Name.Replace("AuthorityGrpFlag", string.Empty).Trim());
                        }

                    }
                    else if (p.Name.StartsWith("AuthorityFlag"))
                    {
                        // The two prefixes cannot shadow each other because "AuthorityFlag" is not
                        // a prefix of "AuthorityGrpFlag".
                        authorityModel =
                        AuthorityDataSource.FirstOrDefault(a => a.Id == p.Name.Replace("AuthorityFlag", string.Empty).Trim());
                    }
                    else
                    if (p.Name.StartsWith("AuthorityGrpFlag"))
                    {
                        //get id of name
                        authorityModel =
                            AuthorityDataSource.FirstOrDefault(a => a.Id == p.Name.Replace("AuthorityGrpFlag", string.Empty).Trim());
                    }
                    else
                    {
                        // Properties with neither prefix, such as UserName or UserKey, are
                        // skipped.
                        return;
                    }

                    // A flag property whose Id is absent from the current list is ignored; for
                    // example, AuthorityFlag1 has no entry in the new layout.
                    if (authorityModel == null)
                    {
                        return;
                    }

                    // Only the exact string "1" counts as authorized; "0", empty or any other
                    // value gives false.
                    authorityModel.Authorized = CurrentData.GetObjectPropertyValue(CurrentData, p.Name) == "1";
                });
                // Items are changed in place, so the collection property is raised to make the
                // view re-read it.
                RaisePropertyChanged(() => AuthorityDataSource);
            }
        }

        /// <summary>
        /// 页面加载完成
        /// </summary>
        public override void OnLoaded()
        {
            // The old layout grows with flags 34 to 39 only when CurrentData carries a non-empty
            // value for them and the version is 0. This must run before SetDefaultValue so those
            // flags are loaded too.
            if (_isOldSecurityConfig)
            {
                if (!string.IsNullOrEmpty(CurrentData.AuthorityFlag34) && _appContext.SecuritySetNewParamVer == 0)
                {
                    AuthorityDataSource.Add(new AuthorityModel{Id = "34", AuthorityName = ResourceHelper.FindKey("Auth_34")});
                }
                if (!string.IsNullOrEmpty(CurrentData.AuthorityFlag35) && _appContext.SecuritySetNewParamVer == 0)
                {
                    AuthorityDataSource.Add(new AuthorityModel { Id = "35", AuthorityName = ResourceHelper.FindKey("Auth_35") });
                }
                if (!string.IsNullOrEmpty(CurrentData.AuthorityFlag36) && _appContext.SecuritySetNewParamVer == 0)
                {
                    AuthorityDataSource.Add(new AuthorityModel { Id = "36", AuthorityName = ResourceHelper.FindKey("Auth_36") });
                }
                if (!string.IsNullOrEmpty(CurrentData.AuthorityFlag37) && _appContext.SecuritySetNewParamVer == 0)
                {
                    AuthorityDataSource.Add(new AuthorityModel { Id = "37", AuthorityName = ResourceHelper.FindKey("Auth_37") });
                }
                if (!string.IsNullOrEmpty(CurrentData.AuthorityFlag38) && _appContext.SecuritySetNewParamVer == 0)
                {
                    AuthorityDataSource.Add(new AuthorityModel { Id = "38", AuthorityName = ResourceHelper.FindKey("Auth_38") });
                }
                if (!string.IsNullOrEmpty(CurrentData.AuthorityFlag39) && _appContext.SecuritySetNewParamVer == 0)
                {
                    AuthorityDataSource.Add(new AuthorityModel { Id = "39", AuthorityName = ResourceHelper.FindKey("Auth_39") });
                }
            }
            SetDefaultValue();
            // Editing pre-fills both password boxes with the stored key, so OnConfirm's equality
            // check passes unless the user changes one of them; a new user starts with empty
            // strings.
            UserPwd = IsEdit ? CurrentData.UserKey : "";
            ConfirmUserPwd = IsEdit ? CurrentData.UserKey : "";
            CanOperate = true;

            // Admin users (type "1") get every authority checked regardless of what was stored.
            if (CurrentData.UserType == "1")
            {
                OnSelectAll(true);
            }

            // Subscribes only after loading, so the writes above do not trigger the handler. This
            // must be paired with OnUnloaded, because calling OnLoaded twice without unloading
            // adds the handler twice.
            CurrentData.PropertyChanged += CurrentData_PropertyChanged;
        }

        /// <summary>
        /// 页面卸载完成
        /// </summary>
        public override void OnUnloaded()
        {
            CurrentData.PropertyChanged -= CurrentData_PropertyChanged;
        }

        /// <summary>
        ///属性改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CurrentData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Fires on any CurrentData property, not only UserType. While the type is "1", every
            // edit re-checks all authorities. Switching from admin back to normal leaves the boxes
            // checked until the user changes them.
            if (CurrentData.UserType == "1")
            {
                OnSelectAll(true);
                CanOperate = true;
            }
            else
            {
                CanOperate = true;
            }
        }

        #endregion

        #region 公共命令

        /// <summary>
        /// 确认命令.
        /// </summary>
        public ICommand ConfirmCommand { get; private set; }

        /// <summary>
        /// 检查命令.
        /// </summary>
        public ICommand CheckPwdCommand { get; private set; }

        /// <summary>
        /// 检查命令
        /// </summary>
        public ICommand CheckValidCommand { get; private set; }

        /// <summary>
        /// 检查确认密码是否有效
        /// </summary>
        public ICommand CheckConfirmValidCommand { get; private set; }

        /// <summary>
        /// 选择所有命令.
        /// </summary>
        public ICommand SelectAllCommand { get; private set; }

        /// <summary>
        /// 取消全选
        /// </summary>
        public ICommand UnSelectAllCommand { get; private set; }

        /// <summary>
        /// 反选命令.
        /// </summary>
        public ICommand ReverseSelectCommand { get; private set; }

        /// <summary>
        /// 被选中
        /// </summary>
        public ICommand SelectedCommand { get; private set; }

        #endregion

        #region 公共方法

        /// <summary>
        /// 反选.
        /// </summary>
        /// <param name="isChecked">The is checked.</param>
        private void OnReverseSelect(bool? isChecked)
        {
            // Flips each entry independently, so three checked and five unchecked become five
            // checked and three unchecked.
            AuthorityDataSource.ToList().ForEach(authority => authority.Authorized = !authority.Authorized);
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        private void OnUnSelectAll()
        {
            AuthorityDataSource.ToList().ForEach(authority => authority.Authorized = false);
        }

        /// <summary>
        /// 全选.
        /// </summary>
        /// <param name="isChecked">The is checked.</param>
        private void OnSelectAll(bool? isChecked)
        {
            // A null value, the indeterminate state of a three-state box, leaves every entry
            // unchanged.
            if (isChecked.HasValue)
            {
                AuthorityDataSource.ToList().ForEach(authority => authority.Authorized = isChecked.Value);
            }
        }

		private void OnCheckConfirmValid()
		{
            // 确认密码输入错误
            int confirmUserPwd;
            // Warns unless the text is exactly six characters and parses as an int; "123456"
            // passes, "12345" fails on length and "12a456" fails on parsing. A valid entry does
            // not clear an earlier ErrorMsg; OnConfirm clears it at its start.
            if (!(!string.IsNullOrEmpty(ConfirmUserPwd) && (ConfirmUserPwd.Length == 6) && int.TryParse(ConfirmUserPwd, out confirmUserPwd)))
		    {
		        ShowWarningMessageBox();
		    }
        }

        /// <summary>
        /// 校验密码是否有效
        /// </summary>
		private void OnCheckValid()
		{
            // 密码输入错误
            int userPwd;
		    // Same rule as the confirmation check, applied to the main password field when it is
		    // validated.
		    if (!(!string.IsNullOrEmpty(UserPwd) && (UserPwd.Length == 6) && int.TryParse(UserPwd, out userPwd)))
		    {
		        ShowWarningMessageBox();
		    }
        }

		/// <summary>
		/// 检查密码一致性、有效性.
		/// </summary>
		/// <returns>如果检查成功，返回true.</returns>
		private bool OnCheckPwd()
		{
			// 密码都为空不检查.
			if (string.IsNullOrEmpty(ConfirmUserPwd) && string.IsNullOrEmpty(UserPwd))
			{
				// Both empty returns true, but OnConfirm also calls IsPwdLenValid, which fails for
				// two empty strings, so an empty password is still rejected there.
				return true;
			}

			int confirmPwd = 0;
            // 密码输入错误
            bool anyPwdEmpty = string.IsNullOrEmpty(UserPwd) || string.IsNullOrEmpty(ConfirmUserPwd);
            // 或者密码不是数字，作为非法处理
            bool result;
		    int realUserPwd;
		    result = int.TryParse(UserPwd, out realUserPwd) && (int.TryParse(ConfirmUserPwd, out confirmPwd));
            // True only when neither box is empty and both parse as int; whether the two values
            // match is left to IsEqual.
            return !anyPwdEmpty && result;
		}

		/// <summary>
		/// 检查密码长度.
		/// </summary>
		/// <returns><c>true</c> if is valid length; otherwise, <c>false</c>.</returns>
		private bool IsPwdLenValid()
		{
			// Requires both entries to be six characters; OnConfirm evaluates this only after
			// OnCheckPwd returns true.
			return UserPwd.Length == 6 && ConfirmUserPwd.Length == 6;
		}

		/// <summary>
		/// 检查密码一致性.
		/// </summary>
		/// <returns><c>true</c> if is equal; otherwise, <c>false</c>.</returns>
		private bool IsEqual()
		{
			int confirmPwd = 0;
		    int realUserPwd;
            bool result = int.TryParse(UserPwd, out realUserPwd) && int.TryParse(ConfirmUserPwd, out confirmPwd);
			// Compares the parsed int values, not the strings, and both parses must succeed for
			// the method to return true.
			bool condition = realUserPwd == confirmPwd;

			return result && condition;
		}

		/// <summary>
		/// 确认命令.
		/// </summary>
		private void OnConfirm()
		{
			// Clears the previous message so only the first failing check below is shown.
			ErrorMsg = string.Empty;
			if (string.IsNullOrEmpty(CurrentData.UserName))
			{
				ErrorMsg = ResourceHelper.FindKey("UserNameEmpty");
				return;
			}
            // The trimmed name is checked against the trimmed list with ordinal, case-sensitive
            // string equality; " bob " is rejected when "bob" is already listed.
            if(_userNames.Contains(CurrentData.UserName.Trim()))
            {
                ErrorMsg = ResourceHelper.FindKey("UserNameAlreadyExists");
                return;
            }
            // Checks run in a fixed order, format first, then length, then equality; each one
            // stops at its first failure.
            if (!(OnCheckPwd() && IsPwdLenValid()))
			{
                ShowWarningMessageBox();
				return;
			}
			// 检查密码一致性.
			if (!IsEqual())
			{
                ErrorMsg = ResourceHelper.FindKey("InconsistencyPassword");
				return;
			}

			// Stores the raw password text, not the parsed number.
			CurrentData.UserKey = UserPwd;

			// Mirrors SetDefaultValue in reverse, but matches both prefixes for every version,
			// with no version-1 branch.
			CurrentData.GetType().GetProperties().ToList().ForEach(p =>
			{
				AuthorityModel module = null;
				if (p.Name.StartsWith("AuthorityFlag"))
				{
					module = AuthorityDataSource.FirstOrDefault(a => a.Id == p.Name.Replace("AuthorityFlag", string.Empty).Trim());
				}
                else if (p.Name.StartsWith("AuthorityGrpFlag"))
                {
                    module = AuthorityDataSource.FirstOrDefault(a => a.Id == p.Name.Replace("AuthorityGrpFlag", string.Empty).Trim());
                }
                else
				{
					return;
				}

				// Flag properties without a matching entry keep whatever value CurrentData already
				// had.
				if (module == null)
				{
					return;
				}

				// Writes "1" or "0", the same strings SetDefaultValue reads back.
				p.SetValue(CurrentData, module.Authorized ? "1" : "0");
			});
			// Resolves the aggregator from the service locator again rather than using the
			// _eventAggregator field set in the constructor.
			IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
			// Refresh is published with this view model before close, so subscribers can still
			// read CurrentData while the dialog is open.
			eventAggregator.GetEvent<RefreshUserEvent>().Publish(this);
            eventAggregator.GetEvent<CloseUserSettingEvent>().Publish(string.Empty);
		}

		#endregion
    }
}
