using System.Collections.Generic;

namespace NewClientWpf.Modules.Device.Model.ParamConfig
{
    /// <summary>
    /// One user slot of the security settings, sent as "User{n}{Name}" entries: name, password,
    /// type ("1" system user), flag ("1" in use, "2" free) and one "1"/"0" flag per right. The
    /// rights of the layout before groups are AuthorityFlag1 to AuthorityFlag39.
    /// </summary>
    public class UserSecurityModel : ModelBase
    {
        private string _userName;
        private string _userKey;
        private string _userType;
        private string _userFlag;

        public int UserIndex { get; set; }

        public string UserName { get => _userName; set => RaisePropertyChanged(() => UserName, ref _userName, value); }

        public string UserKey { get => _userKey; set => RaisePropertyChanged(() => UserKey, ref _userKey, value); }

        public string UserType { get => _userType; set => RaisePropertyChanged(() => UserType, ref _userType, value); }

        public string UserFlag { get => _userFlag; set => RaisePropertyChanged(() => UserFlag, ref _userFlag, value); }

        private string _authorityFlag1;
        public string AuthorityFlag1 { get => _authorityFlag1; set => RaisePropertyChanged(() => AuthorityFlag1, ref _authorityFlag1, value); }
        private string _authorityFlag2;
        public string AuthorityFlag2 { get => _authorityFlag2; set => RaisePropertyChanged(() => AuthorityFlag2, ref _authorityFlag2, value); }
        private string _authorityFlag3;
        public string AuthorityFlag3 { get => _authorityFlag3; set => RaisePropertyChanged(() => AuthorityFlag3, ref _authorityFlag3, value); }
        private string _authorityFlag4;
        public string AuthorityFlag4 { get => _authorityFlag4; set => RaisePropertyChanged(() => AuthorityFlag4, ref _authorityFlag4, value); }
        private string _authorityFlag5;
        public string AuthorityFlag5 { get => _authorityFlag5; set => RaisePropertyChanged(() => AuthorityFlag5, ref _authorityFlag5, value); }
        private string _authorityFlag6;
        public string AuthorityFlag6 { get => _authorityFlag6; set => RaisePropertyChanged(() => AuthorityFlag6, ref _authorityFlag6, value); }
        private string _authorityFlag7;
        public string AuthorityFlag7 { get => _authorityFlag7; set => RaisePropertyChanged(() => AuthorityFlag7, ref _authorityFlag7, value); }
        private string _authorityFlag8;
        public string AuthorityFlag8 { get => _authorityFlag8; set => RaisePropertyChanged(() => AuthorityFlag8, ref _authorityFlag8, value); }
        private string _authorityFlag9;
        public string AuthorityFlag9 { get => _authorityFlag9; set => RaisePropertyChanged(() => AuthorityFlag9, ref _authorityFlag9, value); }
        private string _authorityFlag10;
        public string AuthorityFlag10 { get => _authorityFlag10; set => RaisePropertyChanged(() => AuthorityFlag10, ref _authorityFlag10, value); }
        private string _authorityFlag11;
        public string AuthorityFlag11 { get => _authorityFlag11; set => RaisePropertyChanged(() => AuthorityFlag11, ref _authorityFlag11, value); }
        private string _authorityFlag12;
        public string AuthorityFlag12 { get => _authorityFlag12; set => RaisePropertyChanged(() => AuthorityFlag12, ref _authorityFlag12, value); }
        private string _authorityFlag13;
        public string AuthorityFlag13 { get => _authorityFlag13; set => RaisePropertyChanged(() => AuthorityFlag13, ref _authorityFlag13, value); }
        private string _authorityFlag14;
        public string AuthorityFlag14 { get => _authorityFlag14; set => RaisePropertyChanged(() => AuthorityFlag14, ref _authorityFlag14, value); }
        private string _authorityFlag15;
        public string AuthorityFlag15 { get => _authorityFlag15; set => RaisePropertyChanged(() => AuthorityFlag15, ref _authorityFlag15, value); }
        private string _authorityFlag16;
        public string AuthorityFlag16 { get => _authorityFlag16; set => RaisePropertyChanged(() => AuthorityFlag16, ref _authorityFlag16, value); }
        private string _authorityFlag17;
        public string AuthorityFlag17 { get => _authorityFlag17; set => RaisePropertyChanged(() => AuthorityFlag17, ref _authorityFlag17, value); }
        private string _authorityFlag18;
        public string AuthorityFlag18 { get => _authorityFlag18; set => RaisePropertyChanged(() => AuthorityFlag18, ref _authorityFlag18, value); }
        private string _authorityFlag19;
        public string AuthorityFlag19 { get => _authorityFlag19; set => RaisePropertyChanged(() => AuthorityFlag19, ref _authorityFlag19, value); }
        private string _authorityFlag20;
        public string AuthorityFlag20 { get => _authorityFlag20; set => RaisePropertyChanged(() => AuthorityFlag20, ref _authorityFlag20, value); }
        private string _authorityFlag21;
        public string AuthorityFlag21 { get => _authorityFlag21; set => RaisePropertyChanged(() => AuthorityFlag21, ref _authorityFlag21, value); }
        private string _authorityFlag22;
        public string AuthorityFlag22 { get => _authorityFlag22; set => RaisePropertyChanged(() => AuthorityFlag22, ref _authorityFlag22, value); }
        private string _authorityFlag23;
        public string AuthorityFlag23 { get => _authorityFlag23; set => RaisePropertyChanged(() => AuthorityFlag23, ref _authorityFlag23, value); }
        private string _authorityFlag24;
        public string AuthorityFlag24 { get => _authorityFlag24; set => RaisePropertyChanged(() => AuthorityFlag24, ref _authorityFlag24, value); }
        private string _authorityFlag25;
        public string AuthorityFlag25 { get => _authorityFlag25; set => RaisePropertyChanged(() => AuthorityFlag25, ref _authorityFlag25, value); }
        private string _authorityFlag26;
        public string AuthorityFlag26 { get => _authorityFlag26; set => RaisePropertyChanged(() => AuthorityFlag26, ref _authorityFlag26, value); }
        private string _authorityFlag27;
        public string AuthorityFlag27 { get => _authorityFlag27; set => RaisePropertyChanged(() => AuthorityFlag27, ref _authorityFlag27, value); }
        private string _authorityFlag29;
        public string AuthorityFlag29 { get => _authorityFlag29; set => RaisePropertyChanged(() => AuthorityFlag29, ref _authorityFlag29, value); }
        private string _authorityFlag33;
        public string AuthorityFlag33 { get => _authorityFlag33; set => RaisePropertyChanged(() => AuthorityFlag33, ref _authorityFlag33, value); }
        private string _authorityFlag34;
        public string AuthorityFlag34 { get => _authorityFlag34; set => RaisePropertyChanged(() => AuthorityFlag34, ref _authorityFlag34, value); }
        private string _authorityFlag35;
        public string AuthorityFlag35 { get => _authorityFlag35; set => RaisePropertyChanged(() => AuthorityFlag35, ref _authorityFlag35, value); }
        private string _authorityFlag36;
        public string AuthorityFlag36 { get => _authorityFlag36; set => RaisePropertyChanged(() => AuthorityFlag36, ref _authorityFlag36, value); }
        private string _authorityFlag37;
        public string AuthorityFlag37 { get => _authorityFlag37; set => RaisePropertyChanged(() => AuthorityFlag37, ref _authorityFlag37, value); }
        private string _authorityFlag38;
        public string AuthorityFlag38 { get => _authorityFlag38; set => RaisePropertyChanged(() => AuthorityFlag38, ref _authorityFlag38, value); }
        private string _authorityFlag39;
        public string AuthorityFlag39 { get => _authorityFlag39; set => RaisePropertyChanged(() => AuthorityFlag39, ref _authorityFlag39, value); }

        /// <summary>
        /// The string values of the slot, by property name, as they are sent.
        /// </summary>
        /// <summary>
        /// Takes the slot values of another user, e.g. the copy the user dialog edited.
        /// </summary>
        public void MemberClone(UserSecurityModel other)
        {
            if (other == null)
            {
                return;
            }
            foreach (var name in ValueNames())
            {
                var source = other.GetType().GetProperty(name);
                if (source != null)
                {
                    GetType().GetProperty(name).SetValue(this, source.GetValue(other));
                }
            }
        }

        public IEnumerable<string> ValueNames()
        {
            foreach (var p in GetType().GetProperties())
            {
                if (p.PropertyType == typeof(string) && p.CanWrite)
                {
                    yield return p.Name;
                }
            }
        }

        /// <summary>
        /// Fills the slot from the block's "User{UserIndex}{Name}" entries.
        /// </summary>
        public void LoadParams(Dictionary<string, string> values)
        {
            foreach (var name in ValueNames())
            {
                if (values.TryGetValue($"User{UserIndex}{name}", out var value))
                {
                    GetType().GetProperty(name).SetValue(this, value);
                }
            }
        }
    }
}
