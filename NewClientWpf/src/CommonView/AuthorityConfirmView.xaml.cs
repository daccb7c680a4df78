using System;
using System.Windows;
using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.PubStubEvents;
using NewClientWpf.ViewModel;
using Prism.Events;

namespace NewClientWpf.CommonView
{
    /// <summary>
    /// Asks for the user's password before a protected action; the model closes it through
    /// CloseAuthorityWindowEvent once the password is accepted or the user cancels.
    /// </summary>
    public partial class AuthorityConfirmView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly SubscriptionToken _closeToken;

        public AuthorityConfirmView()
        {
            InitializeComponent();
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            _closeToken = _eventAggregator.GetEvent<CloseAuthorityWindowEvent>().Subscribe(p => Close(), ThreadOption.UIThread, true);
            Closed += AuthorityConfirmView_Closed;
        }

        private void AuthorityConfirmView_Closed(object sender, EventArgs e)
        {
            _eventAggregator.GetEvent<CloseAuthorityWindowEvent>().Unsubscribe(_closeToken);
        }

        private void Pwd_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (DataContext is AuthorityConfirmViewModel vm)
            {
                vm.UserPwd = pwd.Password;
            }
        }
    }
}
