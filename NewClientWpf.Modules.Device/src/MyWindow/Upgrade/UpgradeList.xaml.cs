using CommonServiceLocator;
using NewClientWpf.Controls;
using NewClientWpf.Modules.Device.Events;
using NewClientWpf.Modules.Device.ViewModel.Upgrade;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace NewClientWpf.Modules.Device.MyWindow.Upgrade
{
    /// <summary>
    /// The offline upgrade window of a device: the uploaded upgrade files with their upgrade
    /// tasks (UpgradeListViewModel) and the device's own task (OfflineUpgradeViewModel), which
    /// takes the file selected in the list.
    /// </summary>
    public partial class UpgradeList : BaseDialog
    {
        private readonly string _devId;

        public UpgradeList(string devId)
        {
            InitializeComponent();
            _devId = devId;
            DataContext = new UpgradeListViewModel(devId);
            DeviceTaskPanel.DataContext = new OfflineUpgradeViewModel(devId);
        }

        private void OnFileSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<IEventAggregator>().GetEvent<UpgradeListSelectEvent>().Publish(((DataGrid)sender).SelectedItem);
        }

        private void OnAddFile(object sender, RoutedEventArgs e)
        {
            new AddUpgradeFile(_devId) { Owner = this }.ShowDialog();
        }
    }
}
