using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MIVOMEX.ParamSet.CommonStructs;

namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// Security settings: the password switch, dynamic password and dongle options, the expiry
    /// date and the user slots ("User{n}..." entries, n counting from 1 while "User{n}UserFlag" is
    /// sent). The slot type follows the layout: version 1 groups, the layout before groups, or the
    /// layout with groups and single rights.
    /// </summary>
    [ParamBlock("SecuritySet")]
    public class SecuritySetModel : BlockParamModel
    {
        private static readonly Regex UserKeyRegex = new Regex(@"^User\d+");
        private readonly AppDataContext _appContext;

        public SecuritySetModel(AppDataContext appContext)
        {
            _appContext = appContext;
            AllUsers = new List<UserSecurityModel>();
            Users = new ObservableCollection<UserSecurityModel>();
        }

        /// <summary>
        /// Every slot, free ones ("2") included; these are written back.
        /// </summary>
        public List<UserSecurityModel> AllUsers { get; }

        /// <summary>
        /// The slots in use, as the page lists them.
        /// </summary>
        public ObservableCollection<UserSecurityModel> Users { get; }

        /// <summary>
        /// Password switch; the page also listens to it as "pwdEnable".
        /// </summary>
        public string OnOrOff
        {
            get { return GetValue(nameof(OnOrOff)); }
            set
            {
                SetValue(nameof(OnOrOff), value);
                RaisePropertyChanged("pwdEnable");
            }
        }

        public string PwdCharSet
        {
            get { return GetValue(nameof(PwdCharSet)); }
            set { SetValue(nameof(PwdCharSet), value); }
        }

        public string UseDynPwd
        {
            get { return GetValue(nameof(UseDynPwd)); }
            set { SetValue(nameof(UseDynPwd), value); }
        }

        public string UseKeyID
        {
            get { return GetValue(nameof(UseKeyID)); }
            set { SetValue(nameof(UseKeyID), value); }
        }

        public string UseSimNo
        {
            get { return GetValue(nameof(UseSimNo)); }
            set { SetValue(nameof(UseSimNo), value); }
        }

        public string DueTimeYear
        {
            get { return GetValue(nameof(DueTimeYear)); }
            set { SetValue(nameof(DueTimeYear), value); }
        }

        public string DueTimeMonth
        {
            get { return GetValue(nameof(DueTimeMonth)); }
            set { SetValue(nameof(DueTimeMonth), value); }
        }

        public string DueTimeDay
        {
            get { return GetValue(nameof(DueTimeDay)); }
            set { SetValue(nameof(DueTimeDay), value); }
        }

        /// <summary>
        /// Members of a right group of the layout with groups (71 to 78), for the user dialog's
        /// description: the rights 1 to 27 of the layout before groups that this layout does not
        /// list singly, shared out in order over the eight groups.
        /// </summary>
        public static List<string> GetMemberIds(string groupId)
        {
            var rights = Enumerable.Range(1, 27).Except(new[] { 2, 3, 6, 16, 17, 23 }).ToList();
            int.TryParse(groupId, out var group);
            return rights.Where((right, i) => i * 8 / rights.Count == group - 71).Select(right => right.ToString()).ToList();
        }

        /// <summary>
        /// The layout before right groups: no slot carries a group flag.
        /// </summary>
        public bool GetIsOldSecurityConfig()
        {
            return !Items.Any(i => UserKeyRegex.IsMatch(i.Key) && i.Key.Contains("AuthorityGrpFlag"));
        }

        public override void LoadParams(string cfgStr)
        {
            var loaded = Items.Any();
            base.LoadParams(cfgStr);
            if (loaded)
            {
                return;
            }
            var values = Items.ToDictionary(i => i.Key, i => i.Value);
            var isOld = GetIsOldSecurityConfig();
            for (var index = 1; values.ContainsKey($"User{index}UserFlag"); index++)
            {
                var user = _appContext?.SecuritySetNewParamVer == 1
                    ? new UserSecurityModelV1()
                    : isOld ? new UserSecurityModel() : new UserSecurityModelNew();
                user.UserIndex = index;
                user.LoadParams(values);
                AllUsers.Add(user);
                if (user.UserFlag == "1")
                {
                    Users.Add(user);
                }
            }
        }

        /// <summary>
        /// The entries that are not written from a user slot.
        /// </summary>
        public override IEnumerable<ParamItemModel> GetEntries()
        {
            return Items.Where(i => !UserKeyRegex.IsMatch(i.Key));
        }

        /// <summary>
        /// "[SecuritySet]" with the changed entries and the entries of the changed slots, or all of
        /// them with saveAllParams.
        /// </summary>
        public override string FormatParams(bool saveToMulti = false, bool saveAllParams = false)
        {
            var sb = new StringBuilder();
            foreach (var item in GetEntries().Where(i => saveAllParams || i.IsDataChanged()))
            {
                sb.Append(item.Key + " = " + item.Value + ",");
            }
            foreach (var user in AllUsers.Where(u => saveAllParams || u.IsDataChanged()))
            {
                foreach (var name in user.ValueNames())
                {
                    var key = $"User{user.UserIndex}{name}";
                    if (GetValue(key) != null)
                    {
                        sb.Append(key + " = " + user.GetObjectPropertyValue(user, name) + ",");
                    }
                }
            }
            if (sb.Length == 0)
            {
                return string.Empty;
            }
            return "[SecuritySet]\r\n" + sb.ToString().TrimEnd(',') + "\r\n";
        }

        public override bool IsDataChanged()
        {
            return base.IsDataChanged() || AllUsers.Any(u => u.IsDataChanged());
        }
    }
}
