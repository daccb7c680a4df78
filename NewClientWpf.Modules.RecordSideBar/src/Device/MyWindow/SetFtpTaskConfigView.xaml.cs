/*
 * A dialog owned by the main window whose DataContext is a SetFtpTaskConfigViewModel built with
 * the shared event aggregator. Unlike the other dialogs here, it subscribes to no close event and
 * does not cancel closing.
 */
using NewClientWpf.Modules.RecordSideBar.ViewModel;
using CommonServiceLocator;
using NewClientWpf.Controls;
using Prism.Events;
using System.Windows;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// SetFtpTaskConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class SetFtpTaskConfig : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        private SetFtpTaskConfigViewModel _model;

        public SetFtpTaskConfig()
        {
            InitializeComponent();

            Owner = Application.Current.MainWindow;

            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            Model = new SetFtpTaskConfigViewModel(_eventAggregator);
        }

        /// <summary>
        /// The setter keeps the field and the DataContext pointing at the same instance.
        /// </summary>
        private SetFtpTaskConfigViewModel Model
        {
            get { return _model; }
            set { _model = value; DataContext = _model; }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
