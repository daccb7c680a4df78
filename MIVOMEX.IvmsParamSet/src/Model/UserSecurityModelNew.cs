namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// User slot of the layout with right groups AuthorityGrpFlag71 to AuthorityGrpFlag78
    /// beside single rights.
    /// </summary>
    public class UserSecurityModelNew : UserSecurityModel
    {
        private string _authorityGrpFlag71;
        public string AuthorityGrpFlag71 { get => _authorityGrpFlag71; set => RaisePropertyChanged(() => AuthorityGrpFlag71, ref _authorityGrpFlag71, value); }
        private string _authorityGrpFlag72;
        public string AuthorityGrpFlag72 { get => _authorityGrpFlag72; set => RaisePropertyChanged(() => AuthorityGrpFlag72, ref _authorityGrpFlag72, value); }
        private string _authorityGrpFlag73;
        public string AuthorityGrpFlag73 { get => _authorityGrpFlag73; set => RaisePropertyChanged(() => AuthorityGrpFlag73, ref _authorityGrpFlag73, value); }
        private string _authorityGrpFlag74;
        public string AuthorityGrpFlag74 { get => _authorityGrpFlag74; set => RaisePropertyChanged(() => AuthorityGrpFlag74, ref _authorityGrpFlag74, value); }
        private string _authorityGrpFlag75;
        public string AuthorityGrpFlag75 { get => _authorityGrpFlag75; set => RaisePropertyChanged(() => AuthorityGrpFlag75, ref _authorityGrpFlag75, value); }
        private string _authorityGrpFlag76;
        public string AuthorityGrpFlag76 { get => _authorityGrpFlag76; set => RaisePropertyChanged(() => AuthorityGrpFlag76, ref _authorityGrpFlag76, value); }
        private string _authorityGrpFlag77;
        public string AuthorityGrpFlag77 { get => _authorityGrpFlag77; set => RaisePropertyChanged(() => AuthorityGrpFlag77, ref _authorityGrpFlag77, value); }
        private string _authorityGrpFlag78;
        public string AuthorityGrpFlag78 { get => _authorityGrpFlag78; set => RaisePropertyChanged(() => AuthorityGrpFlag78, ref _authorityGrpFlag78, value); }
    }
}
