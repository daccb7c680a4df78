/*
 * An alarm-type picker dialog whose DataContext is a StandardOptionViewModel. Closing, confirming
 * and the CloseSelectDeviceEvent all end up hiding the window, so one instance can be shown again
 * and keep its state; AddFtpTaskDevViewMode keeps such an instance and reads the confirmed
 * selection through the view model's OnConfirm. The check boxes write their state back into the
 * view model's option list, matching each box by its text.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.RecordSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using Prism.Events;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AlarmTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmTypeView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        private StandardOptionViewModel _model;

        public AlarmTypeView()
        {
            InitializeComponent();
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe((data) =>
            {
                this.Close();
            });
            // Built with null in place of the event aggregator, whereas StandardOptionView passes
            // the shared aggregator.
            Model = new StandardOptionViewModel(null);
            // Confirming only hides the window; the caller's own OnConfirm handlers receive the
            // view model.
            Model.OnConfirm += Confirm;
            this.Closing += AlarmTypeView_Closing;
        }

        private void Confirm(StandardOptionViewModel Vm)
        {
            this.Hide();
        }

        /// <summary>
        /// Cancelling the close keeps the window object usable for later ShowDialog calls. The
        /// Close() call made for CloseSelectDeviceEvent also lands here, so it only hides the
        /// window.
        /// </summary>
        private void AlarmTypeView_Closing(object sender, CancelEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        private StandardOptionViewModel Model
        {
            get { return _model; }
            set
            {
                _model = value;
                DataContext = _model;
            }
        }

        /// <summary>
        /// Sets CheckAll on the view model and leaves the per-item work to it.
        /// </summary>
        private void CheckAll_Checked(object sender, RoutedEventArgs e)
        {
            Model.CheckAll = true;
        }

        private void CheckAll_Unchecked(object sender, RoutedEventArgs e)
        {
            Model.CheckAll = false;
        }

        private void cb_Checked(object sender, RoutedEventArgs e)
        {
            Check(true, sender);
        }

        private void cb_Unchecked(object sender, RoutedEventArgs e)
        {
            Check(false, sender);
        }

        /// <summary>
        /// Does nothing when the option list is null or empty. Otherwise it sets IsChecked to b on
        /// every option whose ID equals the sender's Content as a string; for example, a box
        /// showing "3" updates each option with ID "3". The sender is cast to CheckBox.
        /// </summary>
        private void Check(bool b, object sender)
        {
            if (((StandardOptionViewModel)DataContext).lsStandOption == null ||
                ((StandardOptionViewModel)DataContext).lsStandOption.Count == 0)
            {
                return;
            }

            for (int index = (((StandardOptionViewModel)DataContext).lsStandOption).Count - 1; index >= 0; index--)
            {
                if (((StandardOptionViewModel)DataContext).lsStandOption[index].ID == ((CheckBox)sender).Content.ToString())
                {
                    ((StandardOptionViewModel)DataContext).lsStandOption[index].IsChecked = b;
                }
            }
        }
    }
}
