/*
 * Runs a password prompt dialog that authorizes an action. ConfirmCommand checks UserPwd in one of
 * two ways chosen by FromVideo. With FromVideo, AuthorityCallback's result decides. Otherwise the
 * entry must match the current user's password, and the callback is then only notified. Failures
 * set ErrorMsg and keep the dialog open. A successful confirm and CancelCommand both close it by
 * publishing CloseAuthorityWindowEvent.
 */
using CommonServiceLocator;
using NewClientWpf.Infrastructure;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Commands;
using Prism.Events;
using System;
using System.Windows.Input;

namespace NewClientWpf.ViewModel
{
    public class AuthorityConfirmViewModel : BaseDialogViewModel
    {
        private IEventAggregator _eventAggregator;

        public AuthorityConfirmViewModel(string title)
        {
            Title = title;
            // The aggregator comes from the global ServiceLocator, so the dialog can be built with
            // new from just a title.
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitCommand();
        }
        private string _userPwd; //用户密码
        public string UserPwd
        {
            get { return _userPwd; }
            set { this.Set(() => UserPwd, ref _userPwd, value); }
        }
        public ICommand ConfirmCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Receives the entered password; its bool result counts only when FromVideo is set.
        /// </summary>
        public Func<string, bool> AuthorityCallback { get; set; }
        public bool FromVideo { get; set; }
        public string ExpectedPwd { get; set; }

        private void InitCommand()
        {
            ConfirmCommand = new DelegateCommand(OnConfirm);
            CancelCommand = new DelegateCommand(OnCancel);
        }

        private void OnCancel()
        {
            // An empty string is the payload for both cancel and successful confirmation.
            _eventAggregator.GetEvent<CloseAuthorityWindowEvent>().Publish(string.Empty);
        }

        /// <summary>
        /// 确认授权
        /// </summary>
        private async void OnConfirm()
        {
            // Clears any error left from a previous attempt.
            ErrorMsg = string.Empty;
            if (FromVideo)
            {
                if (string.IsNullOrEmpty(UserPwd))
                {
                    ErrorMsg = ResourceHelper.FindKey("UserPwdNotEmpty");
                    return;
                }
                // A missing callback gives null, which is treated as a failed authorization.
                var authorityResult = AuthorityCallback?.Invoke(UserPwd);
                if (authorityResult != null && authorityResult.Value)
                {
                    OnCancel();
                }
                else
                {
                    ErrorMsg = ResourceHelper.FindKey("AuthorizeFailed");
                    return;
                }
            }
            else
            {
                if (!FromVideo && string.IsNullOrEmpty(UserPwd))
                {
                    ErrorMsg = ResourceHelper.FindKey("UserPwdNotEmpty");
                    return;
                }
                // The entry must match the logged-in user's stored password exactly, case
                // included.
                var pwd = UserHelper.Instance.CurrentUsrPwd;
                if (!FromVideo && !pwd.Equals(UserPwd))
                {
                    ErrorMsg = ResourceHelper.FindKey("AuthorizeFailed");
                    return;
                }
                // The callback's result is ignored on this path, and the dialog closes whatever it
                // returns.
                AuthorityCallback?.Invoke(UserPwd);
                OnCancel();
            }
        }
    }
}
