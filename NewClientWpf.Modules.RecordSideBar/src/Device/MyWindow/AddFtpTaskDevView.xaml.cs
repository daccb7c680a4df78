/*
 * A dialog for adding an FTP task for a device, owned by the main window, whose DataContext is a
 * new AddFtpTaskDevViewMode built with the shared event aggregator. It closes itself whenever a
 * CloseSelectDeviceEvent is published. On its first Loaded event it fills the channel combo box
 * with 32 items and then binds that box's SelectedIndex to the view model's ChanSelectIndex.
 */
using System.ComponentModel.Composition;
using NewClientWpf.Util;
using Prism.Events;
using NewClientWpf.PubStubEvents;
using System.Windows;
using NewClientWpf.Modules.RecordSideBar.ViewModel;
using CommonServiceLocator;
using NewClientWpf.Controls;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow
{
    /// <summary>
    /// AddFtpTaskDevView.xaml 的交互逻辑
    /// </summary>
    public partial class AddFtpTaskDevView : BaseDialog
    {
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Guards the Loaded handler, because Loaded can fire more than once; without it the
        /// channel items would be added again each time.
        /// </summary>
        private bool isLoad;

        public AddFtpTaskDevView()
        {
            InitializeComponent();

            Owner = Application.Current.MainWindow;
            _eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            _eventAggregator.GetEvent<CloseSelectDeviceEvent>().Subscribe((data) =>
            {
                Close();
            });

            Model = new AddFtpTaskDevViewMode(_eventAggregator);
            this.Loaded += AddFtpTaskDevView_Loaded;
            CommonHelper.IsOnwerMap = false;
        }

        private void AddFtpTaskDevView_Loaded(object sender, RoutedEventArgs e)
        {
            if (!isLoad)
            {
                isLoad = true;
                // Item i is labelled with channel number i+1, so ChanSelectIndex 0 shows the first
                // label and 31 shows the last.
                for (int i = 0; i < 32; i++)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = string.Format(ResourceHelper.FindKey("Ftp_Channnel"), i + 1);
                    cbxChannel.Items.Add(item);
                }
                // The binding is set after the items exist, so the bound index selects an item
                // that is already there.
                cbxChannel.SetBinding(ComboBox.SelectedIndexProperty, "ChanSelectIndex");
            }
        }

        /// <summary>
        /// Write-only; setting it only replaces the DataContext.
        /// </summary>
        [Import]
        AddFtpTaskDevViewMode Model
        {
            set { DataContext = value; }
        }
    }
}
