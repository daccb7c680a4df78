/*
 * Holds one authority entry: its position, identifier, name, whether it is granted, whether it is
 * a group, and a description of the group's members. Every setter passes the new value, its
 * backing field by reference and a lambda naming the property to the inherited Set helper, so all
 * six properties change through that one path.
 */
using MIVOMEX.Framework.Model;

namespace MIVOMEX.ParamSet.Model
{
    public class AuthorityModel : ObservableBase
    {
        private string _authorityName;
        private bool _authorized;
        private string _groupMemberDescription;
        private string _id;
        private int _index;
        private bool _isAuthorityGroup;

        public int Index
        {
            get { return _index; }
            set { Set(() => Index, ref _index, value); }
        }

        public string Id
        {
            get { return _id; }
            set { Set(() => Id, ref _id, value); }
        }

        public string AuthorityName
        {
            get { return _authorityName; }
            set { Set(() => AuthorityName, ref _authorityName, value); }
        }

        public bool Authorized
        {
            get { return _authorized; }
            set { Set(() => Authorized, ref _authorized, value); }
        }

        public bool IsAuthorityGroup
        {
            get { return _isAuthorityGroup; }
            set { Set(() => IsAuthorityGroup, ref _isAuthorityGroup, value); }
        }

        public string GroupMemberDescription
        {
            get { return _groupMemberDescription; }
            set { Set(() => GroupMemberDescription, ref _groupMemberDescription, value); }
        }
    }
}
