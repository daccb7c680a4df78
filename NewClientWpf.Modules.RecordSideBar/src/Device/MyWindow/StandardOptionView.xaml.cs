/*
 * A standard-option picker dialog owned by the main window, whose DataContext is a
 * StandardOptionViewModel that gets the shared event aggregator. It never really closes: both
 * CloseSelectDeviceEvent and a user close only hide it, so the same instance and its selections
 * survive between showings. Its check boxes write their checked state back into the view model's
 * option list, matched by each box's displayed text.
 */
using NewClientWpf.Controls;
using NewClientWpf.Modules.RecordSideBar.ViewModel;
using NewClientWpf.PubStubEvents;
using NewClientWpf.Util;
using Prism.Events;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// StandardOptionView.xaml 的交互逻辑
    /// </summary>
    public partial class StandardOptionView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;

        private StandardOptionViewModel _model;

        public StandardOptionView()
        {
            InitializeComponent();
            Owner = System.Windows.Application.Current.MainWindow;
            _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();
            // Hides directly instead of calling Close.
            _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe((data) =>
            {
                this.Hide();
            });
            Model = new StandardOptionViewModel(_eventAggregator);
            this.Closing += StandardOption_Closing;
        }

        /// <summary>
        /// Cancelling the close keeps the window reusable; removing this would dispose it and the
        /// next Show would fail.
        /// </summary>
        private void StandardOption_Closing(object sender, CancelEventArgs e)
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
        /// Select-all and clear-all are delegated to the view model's CheckAll.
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
        /// Returns early when the option list is null or empty. Otherwise it walks the list from
        /// the end and sets IsChecked to b on each option whose ID equals the sender's Content as a
        /// string; a box labelled "5" changes every option with ID "5". The sender must be a
        /// CheckBox.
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
