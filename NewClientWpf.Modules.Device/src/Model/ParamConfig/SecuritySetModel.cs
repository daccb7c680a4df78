using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// Security settings of the "[SecuritySet]" block: the password switch and options, and the
    /// user slots ("User{n}..." entries, n counting from 1 while "User{n}UserFlag" is sent). The
    /// slot type follows the layout: the one before right groups, or the one with groups.
    /// </summary>
    public class SecuritySetModel : BlockParamModel
    {
        private static readonly Regex UserKeyRegex = new Regex(@"^User\d+");

        public SecuritySetModel() : base("SecuritySet")
        {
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
            var values = new Dictionary<string, string>();
            foreach (var item in Items.Where(i => !values.ContainsKey(i.Key)))
            {
                values.Add(item.Key, item.Value);
            }
            var isOld = GetIsOldSecurityConfig();
            for (var index = 1; values.ContainsKey($"User{index}UserFlag"); index++)
            {
                var user = isOld ? new UserSecurityModel() : new UserSecurityModelNew();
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
        /// "[SecuritySet]" with the changed entries and the entries of the changed slots, or all of
        /// them with saveAllParams.
        /// </summary>
        public override string FormatParams(bool saveAllParams = false)
        {
            var entries = Items.Where(i => !UserKeyRegex.IsMatch(i.Key) && (saveAllParams || i.IsDataChanged()))
                .Select(i => i.Key + " = " + i.Value).ToList();
            foreach (var user in AllUsers.Where(u => saveAllParams || u.IsDataChanged()))
            {
                foreach (var name in user.ValueNames())
                {
                    var key = $"User{user.UserIndex}{name}";
                    if (GetValue(key) != null)
                    {
                        entries.Add(key + " = " + user.GetObjectPropertyValue(user, name));
                    }
                }
            }
            if (!entries.Any())
            {
                return string.Empty;
            }
            return new StringBuilder().Append("[SecuritySet]\r\n").Append(string.Join(",", entries)).Append("\r\n").ToString();
        }

        public new bool IsDataChanged()
        {
            return base.IsDataChanged() || AllUsers.Any(u => u.IsDataChanged());
        }
    }
}
