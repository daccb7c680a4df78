namespace MIVOMEX.ParamSet.Model
{
    /// <summary>
    /// User slot of the version 1 layout, where rights are given by the groups
    /// AuthorityGrpFlag1 to AuthorityGrpFlag7.
    /// </summary>
    public class UserSecurityModelV1 : UserSecurityModel
    {
        private string _authorityGrpFlag1;
        public string AuthorityGrpFlag1 { get => _authorityGrpFlag1; set => RaisePropertyChanged(() => AuthorityGrpFlag1, ref _authorityGrpFlag1, value); }
        private string _authorityGrpFlag2;
        public string AuthorityGrpFlag2 { get => _authorityGrpFlag2; set => RaisePropertyChanged(() => AuthorityGrpFlag2, ref _authorityGrpFlag2, value); }
        private string _authorityGrpFlag3;
        public string AuthorityGrpFlag3 { get => _authorityGrpFlag3; set => RaisePropertyChanged(() => AuthorityGrpFlag3, ref _authorityGrpFlag3, value); }
        private string _authorityGrpFlag4;
        public string AuthorityGrpFlag4 { get => _authorityGrpFlag4; set => RaisePropertyChanged(() => AuthorityGrpFlag4, ref _authorityGrpFlag4, value); }
        private string _authorityGrpFlag5;
        public string AuthorityGrpFlag5 { get => _authorityGrpFlag5; set => RaisePropertyChanged(() => AuthorityGrpFlag5, ref _authorityGrpFlag5, value); }
        private string _authorityGrpFlag6;
        public string AuthorityGrpFlag6 { get => _authorityGrpFlag6; set => RaisePropertyChanged(() => AuthorityGrpFlag6, ref _authorityGrpFlag6, value); }
        private string _authorityGrpFlag7;
        public string AuthorityGrpFlag7 { get => _authorityGrpFlag7; set => RaisePropertyChanged(() => AuthorityGrpFlag7, ref _authorityGrpFlag7, value); }
    }
}
