using System.ComponentModel.DataAnnotations;
using NewClientWpf.Infrastructure;

namespace NewClientWpf.Modules.OtherAppSetting.ViewModels.SysSetting
{
    /// <summary>
    /// The password change of the signed-in user. The three passwords must be filled in before
    /// Save compares them (an empty one is refused with the key's text).
    /// </summary>
    public class ModifyPwdParamModel : ObservableBase
    {
        private string _userName;
        private string _oldPwd;
        private string _newPwd;
        private string _confirmPwd;

        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }

        [Required(ErrorMessage = "UserPwdNotEmpty")]
        public string OldPwd
        {
            get { return _oldPwd; }
            set { Set(() => OldPwd, ref _oldPwd, value); }
        }

        [Required(ErrorMessage = "UserPwdNotEmpty")]
        public string NewPwd
        {
            get { return _newPwd; }
            set { Set(() => NewPwd, ref _newPwd, value); }
        }

        [Required(ErrorMessage = "UserPwdNotEmpty")]
        public string ConfirmPwd
        {
            get { return _confirmPwd; }
            set { Set(() => ConfirmPwd, ref _confirmPwd, value); }
        }
    }
}
